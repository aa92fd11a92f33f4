/*
 * Shows an event's quest list, with the event item, its count, the event and exchange periods, a
 * banner, a region button and a scroll view of quests. The static Load fetches the event data,
 * then LoadScene opens the "EventQuest" scene and calls Initialize, which stores the data and
 * fills the header through setEventInfo. On each entry, the onBeforeEnter handler from Awake
 * builds the list items from _questVOs and restarts a one-second timer. LoadQuest fetches the data
 * again and rebuilds everything in place. Update pulses the region button, and Dispose stops the
 * timer and the scroll view.
 */
using UnityEngine;
using System;
using Jalriren.Core;
using Jalriren.UI;
using Jalriren.VO;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using Scenes.School.Quest;

namespace Jalriren.SceneController
{
	/// <summary>
	/// イベント試練一覧情報シーンコントローラ
	/// </summary>
	public class EventQuestSceneController : SceneControllerBase
	{

		[SerializeField]
		private BalloonMove _balloonMove;

		[SerializeField]
		private Text _balloonMoveSerif;

		[SerializeField]
		Text _eventItemName = null;

		[SerializeField]
		Text _eventItemNum = null;

        [SerializeField]
        ItemIcon _eventItemIcon = null;

        [SerializeField]
        GameObject _eventBannerGO = null;

        [SerializeField]
		QuestScrollView _scrollView;

		[SerializeField]
		GameObject _eventRegionButtonGO = null;

		[SerializeField]
		EquipmentIconTextures _equipIconTextures = null;

		/// <summary>
		/// 試練VOリスト
		/// </summary>
		/// <value>The quest vo.</value>
		List<QuestVO> _questVOs;

		/// <summary>
		/// Event data read by setEventInfo and by BuildQuestsListItemVOs, which copies its
		/// npc_serif onto every quest.
		/// </summary>
		EventQuestVO _eventQuestVO;

		/// <summary>
		/// 試練の状態を管理する
		/// </summary>
		List<QuestsListItemVO> _questListItemVOs;

		/// <summary>
		/// One-second interval subscription, replaced on every UpdateQuestScrollView and released
		/// by DisposeTimerSubscription, so only one timer ticks at a time.
		/// </summary>
		IDisposable _timersSubscription;

		/// <summary>
		/// 端末が起動してからの時間(Sec)
		/// </summary>
		float _sec = 0;

		public override string sceneName { get { return "EventQuest"; } }

		public override string explainText { get { return string.Empty; } }

		/// <summary>
		/// 試練のデータをロードしてscenevoでscenecontrollerを作成
		/// </summary>
		public static void Load(Action returnButtonCallback = null)
		{
			// returnButtonCallback is handed on to LoadScene, which installs it after the scene
			// has loaded.
			App.proxy.questProxy.LoadEventQuests((eventQuestVO) =>
            {
				LoadScene(eventQuestVO, returnButtonCallback);
            });
		}

		public void LoadQuest()
        {
			// Each list item's callbackReceive calls this, so the header and list are refreshed
			// without reloading the scene.
			App.proxy.questProxy.LoadEventQuests((eventQuestVO) =>
			{
				_eventQuestVO = eventQuestVO;
				_questVOs = eventQuestVO.quest_list;
				setEventInfo();
				this.UpdateQuestScrollView();
			});
		}

		/// <summary>
		/// シーンを作成
		/// </summary>
		/// <param name="eventQuestVO">Event quest vo.</param>
		/// <param name="returnButtonCallback"></param>
		public static void LoadScene(EventQuestVO eventQuestVO, Action returnButtonCallback = null)
		{
			// (J)EventQuestシーンを読み込む
			App.sceneLoader.LoadSceneAsync("EventQuest", (c) =>
			{
				// Initialize sets _questVOs, which the onBeforeEnter handler registered in Awake
				// reads to build the list.
				var questListController = c as EventQuestSceneController;
				questListController.Initialize(eventQuestVO);
				// 戻るボタンのコールバックを設定
				if (returnButtonCallback != null)
				{
					// onReturnButtonClick is set only when a callback is given; otherwise it is
					// left untouched.
					questListController.onReturnButtonClick = () =>
					{
						returnButtonCallback();
					};
				}
			});
		}

		/// <summary>
		/// コントローラの初期化
		/// </summary>
		/// <param name="eventQuestVO">Event quest vo.</param>
		public void Initialize(EventQuestVO eventQuestVO)
		{
			_eventQuestVO = eventQuestVO;
			_questVOs = eventQuestVO.quest_list;
			Debug.Log("icon_path" + eventQuestVO.event_item_vo.icon_path);
			setEventInfo();
		}

		private void setEventInfo()
        {
			_eventItemIcon.SetItemIcon(_eventQuestVO.event_item_vo);
			_eventItemNum.text = _eventQuestVO.event_item_num.ToString();

			_eventItemName.text = _eventQuestVO.event_item_vo.name;
			// The balloon holds two lines: the event end, and the exchange deadline in red rich
			// text.
			var eventToValue = "開催期間は" + _eventQuestVO.event_to_value + "までです。";
			var receivingPeriodValue = "<color=#ff0000ff>(交換期日" + _eventQuestVO.receiving_period_value + "まで)</color>";
			_balloonMoveSerif.text = eventToValue + "\n" + receivingPeriodValue;

			// 会話の文字を中央寄せにする
			_balloonMoveSerif.alignment = TextAnchor.MiddleCenter;

			_eventBannerGO.GetComponent<WWWTexture>().setTexture(_eventQuestVO.banner_img_path);

			// The region button shows only while the event flag is set and the end time is still
			// ahead; ParseExact throws if event_to_value does not fit the format. With no year in
			// the format, the current year is assumed, and an end over half a year past is next year's.
			var eventTo = DateTime.ParseExact(_eventQuestVO.event_to_value, "MM月dd日 HH:mm", null);
			// Example: a parsed end of January 5, seen in September, lies more than six months
			// back, so it is moved to January 5 of the next year.
			if (eventTo < DateTime.Now.AddMonths(-6)) eventTo = eventTo.AddYears(1);
			_eventRegionButtonGO.SetActive(_eventQuestVO.event_region_flg && eventTo > DateTime.Now);
		}

		protected override void Awake()
		{
			base.Awake();

			// 初期状態としてSchoolシーンへ移るためのメソッドを割り当てておく
			this.onReturnButtonClickDefault = SchoolSceneController.Load;

			// スクロールビューの中身を更新
			this.onBeforeEnter += () =>
			 {
				 // The list is rebuilt each time the scene is about to be entered, which also
				 // restarts the timer.
				 this.UpdateQuestScrollView();
			 };

			this.onEnterComplete += () =>
			{
				_balloonMove.StartAnimation();
			};
		}

		protected override void Update()
		{
			// While the button is hidden, _sec does not advance, so the pulse picks up where it
			// stopped.
			if (_eventRegionButtonGO == null || !_eventRegionButtonGO.activeSelf)
			{
				return;
			}

			var rect = _eventRegionButtonGO.GetRectTransform();
			// The scale swings between 0.98 and 1.02 once per second of _sec. At _sec = 0.25, sin
			// is 1 and the scale is 1.02.
			var scale = 1 + Mathf.Sin(Mathf.PI * 2 * _sec) * 0.02f;
			rect.localScale = new Vector3(scale, scale, rect.localScale.z);
			_sec += Time.deltaTime;
		}

		public override void Dispose()
		{
			// The timer stops before the scroll view and the base are disposed.
			this.DisposeTimerSubscription();
			if (_scrollView != null)
			{
				_scrollView.Dispose();
			}
			base.Dispose();
		}

		/// <summary>
		/// 試練のスクロールビューの更新
		/// </summary>
		private void UpdateQuestScrollView()
		{
			// (J)試練のステータスを管理するVOを作る
			_questListItemVOs = this.BuildQuestsListItemVOs(_questVOs);

			// (J)時間変数を更新する処理を明示的に破棄する
			this.DisposeTimerSubscription();

			// (J)時間変数を更新する処理を書く
			_timersSubscription = Observable.Interval(TimeSpan.FromSeconds(1))
				.Subscribe(_ =>
				{
					// Every second, only quests with status -1 get their counter raised by one.
					_questListItemVOs
						.Where(questListItemVO => questListItemVO.questVO.status == -1)
						.ForEach(questListItemVO =>
						{
							questListItemVO.leftSecFromAPICalled.Value += 1f;
						});
				});

			// (J)スクロールビューを初期化する
			_scrollView.Init(_questListItemVOs);

			// スクロールビューに試練情報がなかったら
			if (_questListItemVOs.Count <= 0)
			{
				// With no quests, a modal opens whose callback loads the School scene.
				this.ShowEmptyQuest();
			}
		}

		private List<QuestVO> GetFilterdQuestsList(List<QuestVO> questVOs)
		{
			// Sorts by status, highest first, then by sort_order ascending. Statuses 2, -1, 0 come
			// out as 2, 0, -1. No quest is dropped.
			return questVOs
				.OrderByDescending(questVO => questVO.status)
				.ThenBy(questVO => questVO.sort_order)
				.ToList();
		}

		public void OnClickEventRegionButton()
		{
			// Its callback calls Load, so coming back fetches the event data again.
			SoloBattleRegionListScene.Load(true, () => 
			{
				EventQuestSceneController.Load();
			});
		}

		/// <summary>
		/// 現在登録してるイベントハンドラを破棄する
		/// </summary>
		private void DisposeTimerSubscription()
		{
			// The null check lets repeated calls do nothing, and clearing the field stops a second
			// Dispose on the same subscription.
			if (_timersSubscription != null)
			{
				_timersSubscription.Dispose();
				_timersSubscription = null;
			}
		}

		/// <summary>
		/// 試練リストからスクロールビュー用のリストを作成する
		/// </summary>
		/// <returns>The quests list item V os.</returns>
		/// <param name="questVOs">Quest vo.</param>
		private List<QuestsListItemVO> BuildQuestsListItemVOs(List<QuestVO> questVOs)
		{
			List<QuestsListItemVO> questsListItemVOs = new List<QuestsListItemVO>();
			// (J)試練をフィルターして、試練のステータスを管理する配列に入れる
			List<QuestVO> filterdQuestVOs = this.GetFilterdQuestsList(questVOs);
			foreach (QuestVO filterdQuestVO in filterdQuestVOs)
			{
				QuestsListItemVO questListItemVO = new QuestsListItemVO();
				// Each quest takes the event's npc_serif.
				filterdQuestVO.npc_serif = _eventQuestVO.npc_serif;
				questListItemVO.questVO = filterdQuestVO;
				questListItemVO.equipmentIconTextures = _equipIconTextures;
				// Picking an item opens the quest info scene. Receiving a reward calls LoadQuest
				// to refresh this list.
				questListItemVO.callback = EventQuestInfoSceneController.Load;
				questListItemVO.callbackReceive = () => { this.LoadQuest(); };
				// Starts at 0 and is raised by the interval timer set up in UpdateQuestScrollView.
				questListItemVO.leftSecFromAPICalled = new ReactiveProperty<float>(0);

				questsListItemVOs.Add(questListItemVO);
			}
			return questsListItemVOs;
		}

		/// <summary>
		/// basescenecontrollerに対オーバーライドする
		/// </summary>
		protected override void OnQuitCompleteLocal()
		{
			this.Dispose();
		}

		/// <summary>
		/// 試練情報が空画面を表示
		/// </summary>
		private void ShowEmptyQuest()
		{
			// 試練が無いは、学園画面へ戻る
			ConfirmWindow window = ConfirmWindow.Build(
				title: "確認",
				message: "イベント試練がありません",
				callback: SchoolSceneController.Load,
				closeButtonText: "閉じる"
			);

			WindowManager.OpenWithModal(window, true);
		}
	}
}
