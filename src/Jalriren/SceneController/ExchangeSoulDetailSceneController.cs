/*
 * Shows one soul-exchange offer and lets the player choose how many times to trade it, then
 * submits the trade. Load opens the scene and passes the offer to Init, which fills up to three
 * requirement slots and the reward panel and resets the counter and buttons. The plus and minus
 * handlers keep currentTradeNum between 0 and tradeAvailableNum, mirror it into tradeItemNum, and
 * refresh the trade button and the over-limit notice through IsOverCarryLimit. The trade button
 * asks for a yes/no confirmation, sends the count through exchangeProxy.Exchange, and shows the
 * granted amount in a window whose close button reloads the list scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalriren.UI;
using Jalriren.Util;
using Jalriren.VO;
using Jalriren.Core;
using Scenes;
using Scenes.School;

namespace Jalriren.SceneController
{
	public class ExchangeSoulDetailSceneController : SceneControllerBase
	{
		public override string sceneName { get { return "ExchangeSoulDetail"; } }
		public override string explainText { get { return string.Empty; } }
		
		[SerializeField]
		private Text balloonSerif;
		[SerializeField]
		private BalloonMove balloonMove;

		[SerializeField]
		private GameObject haveSoulGO1;
		[SerializeField]
		private GameObject haveSoulGO2;
		[SerializeField]
		private GameObject haveSoulGO3;
		[SerializeField]
		private GameObject requireSoulGO1;
		[SerializeField]
		private GameObject requireSoulGO2;
		[SerializeField]
		private GameObject requireSoulGO3;
		[SerializeField]
		private Text detailInfo;

		//交換アイテム
		[SerializeField]
		private ItemIcon rewardIcon;
		[SerializeField]
		private Text rewardItemName;
		[SerializeField]
		private Text rewardItemNum;
		[SerializeField]
		private Text haveRewardItemNum;
		[SerializeField]
		private Text availableRewardItemNum;
		//供物の交換数
		[SerializeField]
		private Text tradeItemNum;
		[SerializeField]
		private ColorOutlinedTextButton plusButton;
		[SerializeField]
		private ColorOutlinedTextButton minusButton;
		[SerializeField]
		private GameObject overCarryLimitTextGO;
		[SerializeField]
		private ColorOutlinedTextButton tradeButton;

		/// <summary>
		/// Set by Init and cleared in Dispose; the counter handlers and IsOverCarryLimit read it,
		/// so they depend on Init having run first.
		/// </summary>
		private ExchangeItemVO _exchangeItemVO;
		private ItemIcon _haveSoulIcon1;
		private ItemIcon _haveSoulIcon2;
		private ItemIcon _haveSoulIcon3;
		private Text _haveSoulNumText1;
		private Text _haveSoulNumText2;
		private Text _haveSoulNumText3;
		private ItemIcon _requireSoulIcon1;
		private ItemIcon _requireSoulIcon2;
		private ItemIcon _requireSoulIcon3;
		private Text _requireSoulNumText1;
		private Text _requireSoulNumText2;
		private Text _requireSoulNumText3;
		/// <summary>
		/// Number of trades the player has picked, kept in 0..tradeAvailableNum by the handlers and
		/// copied into tradeItemNum, whose text the trade confirmation parses.
		/// </summary>
		private int currentTradeNum;
		//交換可能数
		private int tradeAvailableNum;
		
		public override void Dispose()
		{
			_exchangeItemVO = null;
			base.Dispose();
		}

		protected override void OnQuitCompleteLocal()
		{
			Dispose();
		}

		protected override void Awake()
		{
			base.Awake();

			// Child objects named "ItemIcon" and "ItemNum" are looked up once under each slot, so
			// each slot object must contain children with these names.
			_haveSoulIcon1 = GameObjectExtensions.FindDeep(this.haveSoulGO1, "ItemIcon", false).GetComponent<ItemIcon>();
			_haveSoulIcon2 = GameObjectExtensions.FindDeep(this.haveSoulGO2, "ItemIcon", false).GetComponent<ItemIcon>();
			_haveSoulIcon3 = GameObjectExtensions.FindDeep(this.haveSoulGO3, "ItemIcon", false).GetComponent<ItemIcon>();
			_haveSoulNumText1 = GameObjectExtensions.FindDeep(this.haveSoulGO1, "ItemNum", false).GetComponent<Text>();
			_haveSoulNumText2 = GameObjectExtensions.FindDeep(this.haveSoulGO2, "ItemNum", false).GetComponent<Text>();
			_haveSoulNumText3 = GameObjectExtensions.FindDeep(this.haveSoulGO3, "ItemNum", false).GetComponent<Text>();
			_requireSoulIcon1 = GameObjectExtensions.FindDeep(this.requireSoulGO1, "ItemIcon", false).GetComponent<ItemIcon>();
			_requireSoulIcon2 = GameObjectExtensions.FindDeep(this.requireSoulGO2, "ItemIcon", false).GetComponent<ItemIcon>();
			_requireSoulIcon3 = GameObjectExtensions.FindDeep(this.requireSoulGO3, "ItemIcon", false).GetComponent<ItemIcon>();
			_requireSoulNumText1 = GameObjectExtensions.FindDeep(this.requireSoulGO1, "ItemNum", false).GetComponent<Text>();
			_requireSoulNumText2 = GameObjectExtensions.FindDeep(this.requireSoulGO2, "ItemNum", false).GetComponent<Text>();
			_requireSoulNumText3 = GameObjectExtensions.FindDeep(this.requireSoulGO3, "ItemNum", false).GetComponent<Text>();

			// Returning goes through the list scene's Load, which fetches the offers again before
			// showing them.
			onReturnButtonClickDefault = ExchangeSoulListSceneController.Load;

			// Each tap moves the count by exactly one; the handlers take the step as a parameter,
			// but only 1 is passed.
			plusButton.onClick.AddListener(() => OnClickPlusButton(1));
			minusButton.onClick.AddListener(() => OnClickMinusButton(1));
			tradeButton.onClick.AddListener(OnClickTradeButton);
		}

		/// <summary>
		/// 交換アイテムのロード.
		/// </summary>
		/// <param name="exchangeItemVO">Exchange item V.</param>
		public static void Load(ExchangeItemVO exchangeItemVO)
		{
			// Init runs in the load callback once the controller exists; the cast assumes the
			// scene's controller is this type.
			SceneLoader.Instance.LoadSceneAsync ("ExchangeSoulDetail", (SceneControllerBase controller) => {
				ExchangeSoulDetailSceneController controllerWithType = controller as ExchangeSoulDetailSceneController;
				controllerWithType.Init (exchangeItemVO);
			});
		}

		/// <summary>
		/// 交換アイテム内容の初期化.
		/// </summary>
		/// <param name="exchangeItemVO">Exchange item V.</param>
		public void Init(ExchangeItemVO exchangeItemVO)
		{
			// The offer VO supplies the player's side (icon paths, held counts, carry limit),
			// while masterVO supplies the fixed terms (required and reward counts).
			_exchangeItemVO = exchangeItemVO;
			var masterVO = _exchangeItemVO.exchangeItemMasterVO;

			// A slot is shown only when its icon path is non-null, and the held and required rows
			// toggle together; for example, holding 2 against a requirement of 5 gives the held
			// count the alternate color.
			if (_exchangeItemVO.exchange_require_item_icon_path1 != null)
			{
				_haveSoulIcon1.SetItemIcon(_exchangeItemVO.exchange_require_item_icon_path1, 0);
				_haveSoulNumText1.text = _exchangeItemVO.has_require_item_num1.ToString();
				_requireSoulIcon1.SetItemIcon(_exchangeItemVO.exchange_require_item_icon_path1, 0);
				_requireSoulNumText1.text = " x " + masterVO.require_count1.ToString();

				// Color is reset before the comparison so the held count keeps the alternate color
				// only while the requirement exceeds it.
				_haveSoulNumText1.color = Color.white;
				if (masterVO.require_count1 > _exchangeItemVO.has_require_item_num1)
				{
					_haveSoulNumText1.color = Utils.ConvertHexToColor(0xFF4E4EFF);
				}

				haveSoulGO1.SetActive(true);
				requireSoulGO1.SetActive(true);
			}
			else
			{
				haveSoulGO1.SetActive(false);
				requireSoulGO1.SetActive(false);
			}

			if (_exchangeItemVO.exchange_require_item_icon_path2 != null)
			{
				_haveSoulIcon2.SetItemIcon(_exchangeItemVO.exchange_require_item_icon_path2, 0);
				_haveSoulNumText2.text = _exchangeItemVO.has_require_item_num2.ToString();
				_requireSoulIcon2.SetItemIcon(_exchangeItemVO.exchange_require_item_icon_path2, 0);
				_requireSoulNumText2.text = " x " + masterVO.require_count2.ToString();

				_haveSoulNumText2.color = Color.white;
				if (masterVO.require_count2 > _exchangeItemVO.has_require_item_num2)
				{
					_haveSoulNumText2.color = Utils.ConvertHexToColor(0xFF4E4EFF);
				}

				haveSoulGO2.SetActive(true);
				requireSoulGO2.SetActive(true);
			}
			else
			{
				haveSoulGO2.SetActive(false);
				requireSoulGO2.SetActive(false);
			}

			if (_exchangeItemVO.exchange_require_item_icon_path3 != null)
			{
				_haveSoulIcon3.SetItemIcon(_exchangeItemVO.exchange_require_item_icon_path3, 0);
				_haveSoulNumText3.text = _exchangeItemVO.has_require_item_num3.ToString();
				_requireSoulIcon3.SetItemIcon(_exchangeItemVO.exchange_require_item_icon_path3, 0);
				_requireSoulNumText3.text = " x " + masterVO.require_count3.ToString();

				_haveSoulNumText3.color = Color.white;
				if (masterVO.require_count3 > _exchangeItemVO.has_require_item_num3)
				{
					_haveSoulNumText3.color = Utils.ConvertHexToColor(0xFF4E4EFF);
				}

				haveSoulGO3.SetActive(true);
				requireSoulGO3.SetActive(true);
			}
			else
			{
				haveSoulGO3.SetActive(false);
				requireSoulGO3.SetActive(false);
			}

			detailInfo.text = _exchangeItemVO.exchangeItemMasterVO.content;
			rewardIcon.SetItemIcon(_exchangeItemVO.exchange_reward_item_icon_path, _exchangeItemVO.exchange_reward_item_rarity);
			rewardItemName.text = _exchangeItemVO.exchange_reward_item_name + " x ";
			rewardItemNum.text = masterVO.reward_item_count.ToString();
			tradeItemNum.text = "0";
			// Shows held against the carry cap, for example "8 / 10".
			haveRewardItemNum.text = _exchangeItemVO.has_reward_item_num + " / " + _exchangeItemVO.reward_item_limit_quantity;
			// This label shows the offer's own available count, even when the field below is
			// forced to 0 because require_count1 is 0.
			availableRewardItemNum.text = _exchangeItemVO.tradeAvailableNum.ToString();

			balloonSerif.text = "霊珠をくださるのですね？\nこのアイテムがあなたの役に立ちますように。";
			// The handler is added to onEnterComplete, so the balloon animates only after the
			// scene entrance finishes.
			onEnterComplete += () => { balloonMove.StartAnimation(); };

			currentTradeNum = 0;

			// Only the first requirement count is checked; when it is 0, the plus handler returns
			// at once and no count can be picked.
			if (masterVO.require_count1 == 0)
			{
				//必要アイテムが０個なら交換できない
				tradeAvailableNum = 0;
			}
			else
			{
				tradeAvailableNum = _exchangeItemVO.tradeAvailableNum;
			}

			// Trade and minus start disabled because the count starts at 0; plus is enabled only
			// for an achieved offer with at least one trade available.
			tradeButton.interactable = false;
			if (_exchangeItemVO.achived)
			{
				if (tradeAvailableNum > 0)
				{
					plusButton.interactable = true;
				}
			}
			else
			{
				plusButton.interactable = false;
			}
			
			minusButton.interactable = false;
		}
		
		private void OnClickTradeButton()
		{
			if (_exchangeItemVO != null)
			{
				// The count is parsed from tradeItemNum only when Yes is pressed, so it matches
				// the value the handlers last wrote.
				var window = YesNoWindow.Build(
					"確認",
					"交換しますか？",
					() => Exchange(
						_exchangeItemVO.exchange_reward_item_name,
						_exchangeItemVO.exchangeItemMasterVO.code,
						int.Parse(tradeItemNum.text)),
					null,
					"はい",
					"いいえ");
				WindowManager.OpenWithModal(window);
			}
		}
		
		private void Exchange(string itemName, int code, int count)
		{
			// The callback receives the granted count, and that value, not the requested count, is
			// what the confirmation shows.
			App.proxy.exchangeProxy.Exchange(code, count, (rewardItemCount) => ShowConfirmDlg(itemName, rewardItemCount));
		}
		
		private void ShowConfirmDlg(string itemName, int rewardItemCount)
		{
			// Closing reloads the list scene through its Load, which fetches the offers again so
			// held counts reflect the trade.
			var window = ConfirmWindow.Build(
				"確認",
				"交換で「" + itemName + "」を" + rewardItemCount + "個入手しました。",
				ExchangeSoulListSceneController.Load,
				"閉じる");
			WindowManager.OpenWithModal(window);
		}
		
		/// <summary>
		/// PlusButtonをタップした時の処理
		/// </summary>
		/// <param name="addValue">加算値</param>
		private void OnClickPlusButton(int addValue)
		{
			//交換可能数不正の処理
			if (tradeAvailableNum <= 0)
			{
				return;
			}
			// Already at the maximum, so the tap changes nothing.
			if (tradeAvailableNum <= currentTradeNum)
			{
				return;
			}
			
			currentTradeNum += addValue;
			
			//交換可能数の最大値
			if (tradeAvailableNum <= currentTradeNum)
			{
				// Clamps an overshoot and locks plus; for example, with 3 available and count 2,
				// one tap gives 3 and disables plus.
				currentTradeNum = tradeAvailableNum;
				plusButton.interactable = false;
			}
			
			tradeItemNum.text = currentTradeNum.ToString();

			// After any increase the count is at least 1, so minus can be enabled.
			minusButton.interactable = true;

			//供物の交換数が０以上で籠の限界数を超えていなかったら交換ボタンをActiveにする
			UpdateTradeButton();
			//籠に入れる実績アイテムが限界数を超えたらテキストを表示
			UpdateOverCarryLimitTextGO();
		}
		
		/// <summary>
		/// MinusButtonをタップした時の処理
		/// </summary>
		/// <param name="subtractValue">減算値</param>
		private void OnClickMinusButton(int subtractValue)
		{
			//交換可能数不正の処理
			if (tradeAvailableNum <= 0)
			{
				return;
			}
			// The count never drops below zero, so a tap at 0 is ignored.
			if (currentTradeNum <= 0)
			{
				return;
			}
			
			currentTradeNum -= subtractValue;

			// Any decrease leaves room under the maximum, so plus is enabled again.
			plusButton.interactable = true;

			if (currentTradeNum <= 0)
			{
				currentTradeNum = 0;

				minusButton.interactable = false;
			}
			
			tradeItemNum.text = currentTradeNum.ToString();

			//供物の交換数が０以下の場合は交換ボタンを非Activeにする
			UpdateTradeButton();
			//籠に入れる実績アイテムが限界数を超えたらテキストを表示
			UpdateOverCarryLimitTextGO();
		}
		
		/// <summary>
		/// 交換ボタンの有効状態を更新します。
		/// </summary>
		private void UpdateTradeButton()
		{
			// Trade is allowed only for a positive count that stays within the carry cap; for
			// example, count 2 that overflows the cap keeps the button disabled.
			tradeButton.interactable = currentTradeNum > 0 && !IsOverCarryLimit();
		}

		private void UpdateOverCarryLimitTextGO()
		{
			overCarryLimitTextGO.SetActive(IsOverCarryLimit());
		}

		private bool IsOverCarryLimit()
		{
			// Held rewards plus the rewards from the chosen count are compared with the cap; for
			// example, 8 held + 2 × 3 = 14 > 10 means over the limit.
			return _exchangeItemVO.has_reward_item_num
				+ currentTradeNum * _exchangeItemVO.exchangeItemMasterVO.reward_item_count
				> _exchangeItemVO.reward_item_limit_quantity;
		}
	}
}
