/*
 * Shows one quest's details (requirement, rewards, remaining count and targets) and sends accept,
 * cancel or reward-claim requests. Load opens the "QuestInfo" scene, then Init stores _questVO and
 * fills the view through UpdateRequirement, UpdateReward and UpdateStatus. UpdateStatus picks
 * which button is visible, but both stay locked until the entrance effect ends. The
 * onEnterComplete handler then unlocks the order button, bound to accept or cancel, or plays the
 * achieved stamp and unlocks the reward button. Each successful request opens a confirm window
 * whose callback moves on to a story, the exp result scene or the NPC's quest list. The return
 * action and every handler read _questVO, so Init must run before they fire.
 */
using UnityEngine;
using System.Collections;
using Jalriren.VO;
using Jalriren.Core;
using System;
using Jalriren.UI;
using UnityEngine.UI;
using Jalriren.Sound;
using System.Collections.Generic;

namespace Jalriren.SceneController
{
	/// <summary>
	/// 試練詳細情報シーンコントローラ
	/// </summary>
	public class QuestInfoSceneController : SceneControllerBase
	{
		[SerializeField]
		BalloonMove _balloonMove;
		[SerializeField]
		Text _balloonSerif;

		[SerializeField]
		ItemIcon _requireItemIcon;

		[SerializeField]
		Text _requireNum;

		[SerializeField]
		Text _requireItemUnit;

		[SerializeField]
		GameObject _requireNumGO;

		[SerializeField]
		GameObject _spacerGO;

		[SerializeField]
		Text _questName;

		[SerializeField]
		Text _detail;

        [SerializeField]
        GameObject _conditionGO;

        [SerializeField]
        GameObject _repeatIconGO;

		[SerializeField]
		GameObject _dailyIconGO;

		[SerializeField]
		GameObject _weeklyIconGO;

		[SerializeField]
		GameObject _rewardValuesGO;

		[SerializeField]
		GameObject _rewardItemGO;

        [SerializeField]
        RawImage _rewardPowerIcon;
        [SerializeField]
        Text _rewardPower;

		[SerializeField]
		RawImage _rewardMoneyIcon;
        [SerializeField]
        Text _rewardMoney;

        [SerializeField]
        RawImage _rewardExpIcon;
		[SerializeField]
		Text _rewardExp;


        // ソウルガシャ報酬表示対応
        [SerializeField]
        RawImage _rewardSoulIcon;
        [SerializeField]
        Text _rewardSoul;


        [SerializeField]
		ItemIcon _rewardItemIcon;

		[SerializeField]
		Text _rewardItemName;

		[SerializeField]
		Text _rewardItemNum;

		[SerializeField]
		GameObject _rewardExpDescription;

		[SerializeField]
		Animator _achievedStamp;

		[SerializeField]
		SEContainer _achievedSE;

        [SerializeField]
        ColorOutlinedTextButton _decideButton;
        [SerializeField]
        ColorOutlinedTextButton _orderButton;
        [SerializeField]
		GameObject _textListItemPrefab;

		[SerializeField]
		Transform _targetItemListParent;

		[SerializeField]
		GameObject _targetDetailTitle;
		[SerializeField]
		GameObject _targetDetail;
		[SerializeField]
		GameObject _targetScrollBar;

		/// <summary>
		/// Quest shown. Init sets it, Dispose clears it, and the return action and button handlers
		/// read it.
		/// </summary>
		Jalriren.VO.QuestVO _questVO;

		public override string sceneName
		{
			get { return "QuestInfo"; }
		}

		/// <summary>
		/// 「シーン終了演出」開始時に呼び出されるコールバック
		/// </summary>
		protected override void OnQuitCompleteLocal()
		{
			// Hides the stamp and locks both buttons, so no request can start while the scene
			// quits.
			_achievedStamp.gameObject.SetActive( false );

            _decideButton.interactable = false;
            _orderButton.interactable = false;

			this.Dispose();
		}

		public override string explainText {
			get {
				return string.Empty;
			}
		}

		public override void Dispose ()
		{
			// VO破棄
			_questVO = null;

			base.Dispose ();
		}

		protected override void Awake()
		{
			base.Awake();

			// 戻るボタンが押された時の挙動を「試練」に戻る動作に置き換え
			// リストからエントリに戻ってくるため、表示順はリストの順番を維持する
			this.onReturnButtonClickDefault = () =>
			{
				// Going back opens the quest list of the NPC this quest belongs to.
				QuestSceneController.Load( _questVO.npc_code, null );
			};

            // Clears the listeners added from code, so only OnClickDecideButton is bound to the
            // reward button from here.
            _decideButton.onClick.RemoveAllListeners();
            _decideButton.onClick.AddListener( OnClickDecideButton );

			_balloonSerif.text = "試練の詳細確認と、条件を達成している場合は\n報酬が受け取れますよ〜。";
		}

		/// <summary>
		/// 試練情報シーンを作成し、データのロードを実行
		/// </summary>
		/// <param name="questVO">VO情報</param>
        public static void Load( Jalriren.VO.QuestVO questVO )
        {
			// Init runs in the load callback on the loaded controller.
			SceneLoader.Instance.LoadSceneAsync ("QuestInfo", (c) => {
				var questInfoController = c as QuestInfoSceneController;
				questInfoController.Init(questVO);
			});
		}

        public void Init( Jalriren.VO.QuestVO questVO )
        {
			_questVO = questVO;

			this.UpdateRequirement( _questVO );
			this.UpdateReward( _questVO );
			this.UpdateStatus( _questVO );

			_dailyIconGO.SetActive( questVO.daily_flg );
			// The weekly icon shows when wday_type is 0 or more and is hidden when it is negative.
			_weeklyIconGO.SetActive( (questVO.wday_type >= 0) );

			_repeatIconGO.SetActive( questVO.consecutive_flg );

            // Both buttons stay locked until the onEnterComplete handler below unlocks the one
            // that fits the status.
            _decideButton.interactable = false;
            _orderButton.interactable = false;

			_detail.text = _questVO.content;

			if( _questVO.quest_type == QuestType.Target )
			{
				_targetDetailTitle.SetActive( true );
				_targetDetail.SetActive( true );
				_targetScrollBar.SetActive( true );
				this.InstantiateTargetTexts();
			}
			else
			{
				_targetDetailTitle.SetActive( false );
				_targetDetail.SetActive( false );
				_targetScrollBar.SetActive( false );
			}

			// シーンの演出が終了した時の挙動を定義
			this.ClearEventOnEnterComplete();
			// Auto-accepted quests never unlock the order button here. Statuses other than NotYet,
			// Accepted and Complete leave both buttons locked.
			this.onEnterComplete += () =>
			{
				_balloonMove.StartAnimation();

				switch( questVO.status )
				{
					//受注可
					case Jalriren.VO.QuestStatus.NotYet:
						if ( !_questVO.is_auto_accept )
						{
							_orderButton.interactable = true;
							
							// 挙動を置き換える
							_orderButton.onClick.RemoveAllListeners();
							_orderButton.onClick.AddListener( OnClickOrderButton );

							// The label changes only if the button has a child Text.
							var text = _orderButton.GetComponentInChildren<Text>();
							if( text != null )
							{
								text.text = "受注する";
							}
						}
						break;

					//受注済
					case Jalriren.VO.QuestStatus.Accepted:
						if ( !_questVO.is_auto_accept )
						{
							_orderButton.interactable = true;
							_orderButton.onClick.RemoveAllListeners();
							_orderButton.onClick.AddListener( OnClickCancelButton );
							
							var text = _orderButton.GetComponentInChildren<Text>();
							if( text != null )
							{
								text.text = "キャンセル";
							}
						}
						break;

					case Jalriren.VO.QuestStatus.Complete:
						// The stamp appears after a short delay, and the reward button is unlocked
						// right away.
						StartCoroutine( Achieved() );
						// 報酬受け取り可能
						_decideButton.interactable = true;
						break;
				}
			};
		}

		private void UpdateRequirement( Jalriren.VO.QuestVO questVO )
        {
			// 必要アイテム
			if( questVO.quest_type == QuestType.SellItem )
			{
				_requireItemIcon.gameObject.SetActive( true );

				// Only SellItem quests show a required item icon. The spacer takes its place for
				// every other type.
				_requireItemIcon.SetItemIcon
					( 
                        // 共通関数の使用
                        questVO.require_item_icon_path,
                        questVO.require_item_rarity
					);

				_spacerGO.SetActive( false );
			}
			else
			{
				_requireItemIcon.gameObject.SetActive( false );
				_spacerGO.SetActive( true );
			}

			// 目標名
			_questName.text = questVO.title;
		}

		private void UpdateReward( Jalriren.VO.QuestVO questVO )
		{
			// 報酬パワー
			if( questVO.reward_power > 0 )
			{
				_rewardPower.gameObject.SetActive( true );
				_rewardPower.text = questVO.reward_power + " ";
				_rewardPowerIcon.gameObject.SetActive( true );
			}
			else
			{
				_rewardPower.gameObject.SetActive( false );
				_rewardPowerIcon.gameObject.SetActive( false );
			}

			// 報酬報奨金
			if( questVO.reward_money > 0 )
			{
				_rewardMoney.gameObject.SetActive( true );
				_rewardMoney.text = questVO.reward_money + " ";
				_rewardMoneyIcon.gameObject.SetActive( true );
			}
			else
			{
				_rewardMoney.gameObject.SetActive( false );
                _rewardMoneyIcon.gameObject.SetActive(false);
			}

			// 報酬経験値
			if( questVO.reward_exp > 0 )
			{
				_rewardExp.gameObject.SetActive( true );
				_rewardExp.text = questVO.reward_exp + " ";
				_rewardExpIcon.gameObject.SetActive( true );
				_rewardExpDescription.SetActive( true );
			}
			else
			{
				_rewardExp.gameObject.SetActive( false );
				_rewardExpIcon.gameObject.SetActive( false );
				_rewardExpDescription.SetActive( false );
			}

            // ソウルガシャ報酬表示対応
            if (questVO.reward_soul_num > 0)
            {
                _rewardSoul.gameObject.SetActive(true);

                // When an item reward is also shown, only the soul count is written. Otherwise the
                // soul name is put in front, as name + "x " + count.
                if (questVO.reward_item_count > 0)
                {
                    _rewardSoul.text = questVO.reward_soul_num + " ";
                }
                else
                {
                    _rewardSoul.text = App.proxy.inventoryProxy.GetSoulName(questVO.reward_soul_code) + "x " + questVO.reward_soul_num;
                }
                _rewardSoulIcon.gameObject.SetActive(true);

                _rewardSoulIcon.texture = App.Instance.itemIconManager.GetSoulIconTextureFromCode(questVO.reward_soul_code);
            }
            else
            {
                _rewardSoul.gameObject.SetActive(false);
                _rewardSoulIcon.gameObject.SetActive(false);
            }

            // The row of reward values is hidden only when power, money, exp and soul count are
            // all 0 or less.
            if (questVO.reward_power > 0 || questVO.reward_money > 0 || questVO.reward_exp > 0  ||  questVO.reward_soul_num > 0)
			{
				_rewardValuesGO.SetActive( true );
			}
			else
			{
				_rewardValuesGO.SetActive( false );
			}

			// 報酬アイテム
			if( questVO.reward_item_count > 0 )
			{
				_rewardItemGO.SetActive( true );
				_rewardItemName.text = questVO.reward_item_name + " x ";
				_rewardItemNum.text = questVO.reward_item_count + " ";

				// Equipment rewards use the equipment icon style, and other items use the item
				// icon.
				if( questVO.is_reward_equipment )
				{
					_rewardItemIcon.SetEquipmentIcon
						( 
							questVO.reward_item_icon_path,
							questVO.reward_item_rarity
						);
				}
				else
				{
					_rewardItemIcon.SetItemIcon
						( 
							questVO.reward_item_icon_path,
							questVO.reward_item_rarity
						);
				}
			}
			else
			{
				_rewardItemGO.SetActive( false );
			}
		}

		private void UpdateStatus( Jalriren.VO.QuestVO questVO )
		{
			switch( questVO.status )
			{
				// 受注可
				case Jalriren.VO.QuestStatus.NotYet:
					// 受注済
				case Jalriren.VO.QuestStatus.Accepted:
					// 試練契約条件追加__チェック処理
					if (_questVO.is_auto_accept)
					{
						// An auto-accepted quest has no order button, so the reward button is
						// shown in its place.
						_orderButton.gameObject.SetActive ( false );
						_decideButton.gameObject.SetActive ( true );
						
					}
					else
					{
						_orderButton.gameObject.SetActive ( true );
						_decideButton.gameObject.SetActive ( false );
					}
                    
					// Remaining = completion_count − progress_count. With 10 and 3, it shows 7.
					_requireNum.text = ( questVO.completion_count - questVO.progress_count ).ToString();

					// The unit is items for SellItem, defeats for Target and Defeat, and runs for
					// the battle types. Any other type hides the count.
					switch( questVO.quest_type )
					{
						case QuestType.SellItem:
							_requireNumGO.SetActive( true );
							_requireItemUnit.text = "個";
							break;

						case QuestType.Target:
						case QuestType.Defeat:
							_requireNumGO.SetActive( true );
							_requireItemUnit.text = "体";
							break;

						case QuestType.Battle:
						case QuestType.BossBattle:
						case QuestType.OrderBattle:
						case QuestType.MasonryBattle:
						case QuestType.MainStoryBattle:
						case QuestType.SoloBattle:
						case QuestType.SoloStoryBattle:

							_requireNumGO.SetActive( true );
							_requireItemUnit.text = "回";
							break;

						default:
							_requireNumGO.SetActive( false );
							break;
					}
					break;

				//到達可
				case Jalriren.VO.QuestStatus.Complete:

					// 試練契約条件追加__チェック処理
					_orderButton.gameObject.SetActive ( false );
					_decideButton.gameObject.SetActive ( true );
					_requireNumGO.SetActive( false );
					break;

				// その他
				default:
					// Any other status hides both buttons and the count.
					_orderButton.gameObject.SetActive( false );
                    _decideButton.gameObject.SetActive( false );
                    _requireNumGO.SetActive( false );
					break;
			}
		}

        /// <summary>
        /// 課題達成時の処理
        /// </summary>
        /// <returns>The achieved.</returns>
        IEnumerator Achieved()
		{
			// Waits half a second, then plays the sound effect and shows the stamp.
			yield return new WaitForSeconds( 0.5f );

			_achievedSE.PlaySE();
			_achievedStamp.gameObject.SetActive( true );
		}

        /// <summary>
        /// 報酬受け取りボタン押下時に実行される
        /// </summary>
        private void OnClickDecideButton()
		{
			if( _questVO == null )
			{
				return;
			}

			// モーダルスクリーン生成
			var modal = WindowModal.Build();
            // The transparent modal blocks input during the request without dimming the screen.
            modal.gameObject.GetComponent<UnityEngine.UI.Image>().color = Color.clear;
			modal.transform.SetParent( WindowManager.instance.transform, false );

			// サーバーへのリクエストを開始
			App.proxy.questProxy.CompleteWithCheckItemLimitOver
			(
				_questVO,
				( storyVO, resultVO ) =>
				{
		            // On success, the confirm window's callback removes the input blocker and then
		            // navigates.
		            ConfirmWindow window = ConfirmWindow.Build
		            (
		                title: "確認",
					    message: "報酬を受け取りました",
		                callback: () =>
		                {
							// Order of navigation: a story if there is one, otherwise the exp
							// result scene when reward_exp > 0, otherwise the NPC's quest list.
							GameObject.Destroy( modal.gameObject );

							// 試練共通ストーリーあり
							if( storyVO != null )
							{
								// A story with no scenes logs an error and goes straight to the
								// quest list.
								if (storyVO.sceneVOs.Count > 0)
								{
									StoryManager.Instance.storyPlay( storyVO, () =>
									{
										QuestSceneController.Load( _questVO.npc_code );
									} );
								}
								else
								{
									Debug.logger.LogError("Error", "マスタにシーンが存在しません。\nstory_code:" + storyVO.code);
									QuestSceneController.Load( _questVO.npc_code );
								}
							}
							// 試練共通ストーリーなし
							else
							{
								// 受注後に獲得経験値ありの時
								if( _questVO.reward_exp > 0 )
								{
									// 受注後演出ページへ
									QuestResultExpSceneController.LoadScene( _questVO, resultVO, false );
								}
								else
								{
									// 試練リストページへ
									QuestSceneController.Load( _questVO.npc_code );
								}
							}
		                },
						closeButtonText: "閉じる"
					);

					WindowManager.OpenWithModal( window, isCloseByOutside:true );
				},
				() =>
				{
					// On failure, only the input blocker is removed, and the scene stays as it is.
					GameObject.Destroy( modal.gameObject );
				}
			);
		}

		private void InstantiateTargetTexts()
		{
			// Rows left from an earlier call are removed first.
			ClearTargetTexts();

			// names and counts are parallel comma-separated lists, and index ii in each belongs to
			// the same target. int.Parse throws on an entry that is not a number.
			var names = _questVO.completion_target_names.Split( ',' );
			var counts = _questVO.completion_target_counts.Split( ',' );

			for( int ii = 0; ii < names.Length; ii++ )
			{
				Transform targetItem = GameObject.Instantiate( _textListItemPrefab ).transform;
				targetItem.SetParent( _targetItemListParent, false );
				targetItem.gameObject.SetActive( true );

				targetItem.FindDeep( "Name", false ).GetComponent<Text>().text = names[ii];

				// A count above 0 is shown, and 0 or less marks the target Complete. With "A,B"
				// and "2,0", row A shows 2 and row B shows Complete.
				if( int.Parse( counts[ii] ) > 0 )
				{
					targetItem.FindDeep("Complete", true).SetActive( false );
					targetItem.FindDeep("Count", true).FindDeep("Value", false).GetComponent<Text>().text = counts[ii];
				}
				else
				{
					targetItem.FindDeep("Complete", true).SetActive( true );
					targetItem.FindDeep("Count", true).SetActive( false );
				}
			}
		}

		private void ClearTargetTexts()
		{
			foreach( Transform child in _targetItemListParent.transform )
			{
				// Unity destroys these at the end of the frame, so the old rows still exist while
				// the new ones are added.
				GameObject.Destroy( child.gameObject );
			}
		}

        /// <summary>
        /// 受注ボタン押下時に実行される
        /// </summary>
        private void OnClickOrderButton()
		{
			if( _questVO == null )
			{
				return;
			}

			// On success, Accept gives back a quest list, which opens the NPC's quest scene
			// directly through LoadScene.
			App.proxy.questProxy.Accept( _questVO.id, _questVO.npc_code, ( questVOList, storyVO ) =>
			{
                ConfirmWindow window = ConfirmWindow.Build
                (
                    title: "確認",
                    message: "試練を受注しました",
                    callback: () =>
                    {
						// 試練共通ストーリーあり
						if( storyVO != null )
						{
							if (storyVO.sceneVOs.Count > 0)
							{
								StoryManager.Instance.storyPlay( storyVO, () =>
								{
									QuestSceneController.LoadScene( questVOList, _questVO.npc_code );
								} );
							}
							else
							{
								Debug.logger.LogError("Error", "マスタにシーンが存在しません。\nstory_code:" + storyVO.code);
								// When the story has no scenes, the list is reloaded by npc_code
								// instead of using questVOList.
								QuestSceneController.Load( _questVO.npc_code );
							}
						}
						else
						{
							QuestSceneController.LoadScene( questVOList, _questVO.npc_code );
						}
                    },
					closeButtonText: "閉じる"
				);

				WindowManager.OpenWithModal( window, isCloseByOutside:true );
			} );
		}

		/// <summary>
		/// キャンセルボタン押下時に実行される
		/// </summary>
		private void OnClickCancelButton()
		{
			// The quest list from Cancel is not used. The confirm callback loads the quest list by
			// npc_code.
			App.proxy.questProxy.Cancel( _questVO.id, ( questVOList ) =>
			{
                ConfirmWindow window = ConfirmWindow.Build
                (
                    title: "確認",
                    message: "試練をキャンセルしました",
                    callback: () => { QuestSceneController.Load( _questVO.npc_code ); },
					closeButtonText: "閉じる"
				);

				WindowManager.OpenWithModal( window, isCloseByOutside:true );
			} );
		}
	}
}
