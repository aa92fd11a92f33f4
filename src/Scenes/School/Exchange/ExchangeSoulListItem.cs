/*
 * Shows one exchange offer as a row in the offer table and opens its detail scene when tapped.
 * Awake looks up the icon and count text under each of the three requirement slots once.
 * UpdateContent shows a slot only when its icon path is non-null and gives the count the alternate
 * color when the requirement exceeds the held amount. It also fills in the reward, the limit text
 * and the achieved marker, and re-binds the button. The cell keeps the last VO and its master VO,
 * exposed through read-only properties.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalriren.UI;
using Jalriren.Util;
using Jalriren.VO;
using Jalriren.SceneController;

namespace Scenes.School.Exchange
{
	[RequireComponent(typeof(Button))]
	public class ExchangeSoulListItem : TableViewCell<ExchangeItemVO>
	{
		[SerializeField]
		private Button _button;
		//必要アイテムGO
		[SerializeField]
		private GameObject _requireSoulGO1;
		[SerializeField]
		private GameObject _requireSoulGO2;
		[SerializeField]
		private GameObject _requireSoulGO3;
		//交換するアイテム
		[SerializeField]
		private ItemIcon _rewardIcon;
		
		private ItemIcon _requireIcon1;
		private ItemIcon _requireIcon2;
		private ItemIcon _requireIcon3;
		
		private Text _requireNumText1;
		private Text _requireNumText2;
		private Text _requireNumText3;
		
		[SerializeField]
		private GameObject _exclamationGO;
		[SerializeField]
		private Text _rewardNameText;

		//交換するアイテム数
		[SerializeField]
		private Text _rewardItemNumText;
		[SerializeField]
		private Text _limitNumText;

		private ExchangeItemVO _exchangeItemVO;
		private ExchangeItemMasterVO _exchangeItemMasterVO;

		public ExchangeItemVO exchangeItemVO
		{
			get { return _exchangeItemVO; }
		}

		public ExchangeItemMasterVO exchangeItemMasterVO
		{
			get { return _exchangeItemMasterVO; }
		}

		void Awake()
		{
			// The required count text sits under a "Num" child of "RequireItemNum", so the lookup
			// is nested two levels deep.
			_requireIcon1 = GameObjectExtensions.FindDeep(_requireSoulGO1, "RequireItemIcon", true).GetComponent<ItemIcon>();
			_requireIcon2 = GameObjectExtensions.FindDeep(_requireSoulGO2, "RequireItemIcon", true).GetComponent<ItemIcon>();
			_requireIcon3 = GameObjectExtensions.FindDeep(_requireSoulGO3, "RequireItemIcon", true).GetComponent<ItemIcon>();

			_requireNumText1 = GameObjectExtensions.FindDeep(GameObjectExtensions.FindDeep(_requireSoulGO1, "RequireItemNum", true), "Num", true).GetComponent<Text>();
			_requireNumText2 = GameObjectExtensions.FindDeep(GameObjectExtensions.FindDeep(_requireSoulGO2, "RequireItemNum", true), "Num", true).GetComponent<Text>();
			_requireNumText3 = GameObjectExtensions.FindDeep(GameObjectExtensions.FindDeep(_requireSoulGO3, "RequireItemNum", true), "Num", true).GetComponent<Text>();
		}
		
		public override void UpdateContent(ExchangeItemVO vo)
		{
			// Both fields are replaced on every call, so the properties and the click handler
			// always refer to the most recent VO.
			_exchangeItemVO = vo;
			_exchangeItemMasterVO = vo.exchangeItemMasterVO;

			_rewardNameText.text = _exchangeItemVO.exchange_reward_item_name;
			_rewardItemNumText.text = _exchangeItemMasterVO.reward_item_count.ToString();

			// Slots follow the same rule as the detail scene, except that the default count color
			// here is black.
			if (_exchangeItemVO.exchange_require_item_icon_path1 != null)
			{
				_requireIcon1.SetItemIcon(_exchangeItemVO.exchange_require_item_icon_path1, 0);
				_requireNumText1.text = _exchangeItemMasterVO.require_count1.ToString();
				_requireNumText1.color = Color.black;
				if (_exchangeItemMasterVO.require_count1 > _exchangeItemVO.has_require_item_num1)
				{
					_requireNumText1.color = Utils.ConvertHexToColor(0xFF4E4EFF);
				}
				_requireSoulGO1.SetActive(true);

			}
			else
			{
				_requireSoulGO1.SetActive(false);
			}
			
			if (_exchangeItemVO.exchange_require_item_icon_path2 != null)
			{
				_requireIcon2.SetItemIcon(_exchangeItemVO.exchange_require_item_icon_path2, 0);
				_requireNumText2.text = _exchangeItemMasterVO.require_count2.ToString();
				_requireNumText2.color = Color.black;
				if (_exchangeItemMasterVO.require_count2 > _exchangeItemVO.has_require_item_num2)
				{
					_requireNumText2.color = Utils.ConvertHexToColor(0xFF4E4EFF);
				}
				_requireSoulGO2.SetActive(true);

			}
			else
			{
				_requireSoulGO2.SetActive(false);
			}
			
			if (_exchangeItemVO.exchange_require_item_icon_path3 != null)
			{
				_requireIcon3.SetItemIcon(_exchangeItemVO.exchange_require_item_icon_path3, 0);
				_requireNumText3.text = _exchangeItemMasterVO.require_count3.ToString();
				_requireNumText3.color = Color.black;
				if (_exchangeItemMasterVO.require_count3 > _exchangeItemVO.has_require_item_num3)
				{
					_requireNumText3.color = Utils.ConvertHexToColor(0xFF4E4EFF);
				}
				_requireSoulGO3.SetActive(true);
			}
			else
			{
				_requireSoulGO3.SetActive(false);
			}

			_rewardIcon.SetItemIcon(_exchangeItemVO.exchange_reward_item_icon_path, _exchangeItemVO.exchange_reward_item_rarity);

			//交換上限が 0 ならば「無制限」と表記する
			if (_exchangeItemVO.exchenge_limit_num > 0)
			{
				// Any positive limit is shown as a number; zero or a negative value shows the
				// fixed label instead.
				_limitNumText.text = _exchangeItemVO.exchenge_limit_num.ToString();
			}
			else
			{
				_limitNumText.text = "無制限";
			}

			// The marker is shown for achieved offers, the same flag the detail scene requires
			// before it enables the plus button.
			if (_exchangeItemVO.achived)
			{
				_exclamationGO.SetActive(true);
			}
			else
			{
				_exclamationGO.SetActive(false);
			}

			// Clearing first means repeated UpdateContent calls don't stack listeners; the lambda
			// reads _exchangeItemVO when clicked, so it opens the latest VO.
			_button.onClick.RemoveAllListeners();
			_button.onClick.AddListener(() => ExchangeSoulDetailSceneController.Load(_exchangeItemVO));
		}

	}
}
