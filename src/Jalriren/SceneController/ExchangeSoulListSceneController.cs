/*
 * Lists the soul-exchange offers. Load fetches the offers through exchangeProxy, opens the scene
 * and hands the list to Initialize. When the onBeforeEnter hook fires, the scroll view is filled
 * from the stored list. If that list is empty, a window is shown whose close button loads the
 * school scene. Until Initialize runs, the field holds an empty list, which would also bring up
 * that window.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Jalriren.UI;
using Jalriren.Util;
using Jalriren.VO;
using Jalriren.Core;
using Jalriren.SceneController;
using Scenes.School.ExchangeItemList;


namespace Jalriren.SceneController
{
	public class ExchangeSoulListSceneController : SceneControllerBase
	{
		public override string sceneName
		{
			get { return "ExchangeSoulList"; }
		}
		public override string explainText { get { return string.Empty; } }
		
		[SerializeField]
		private BalloonMove balloonMove;

		[SerializeField]
		private Text _balloonSerif;
		
		[SerializeField]
		private ExchangeSoulListScrollView _exchangeItemListScrollView;
		
		[SerializeField]
		private GameObject _equipmentIconTexturesPrefab;
		private EquipmentIconTextures _equipmentIconTextures;
		
		private List<ExchangeItemVO> _exchangeItemVOs = new List<ExchangeItemVO>();

		protected override void Awake()
		{
			base.Awake();

			onBeforeEnter += () => { UpdateExchangeItemScrollView(); };

			onReturnButtonClickDefault = SchoolSceneController.Load;

			_balloonSerif.text = "あなたの霊珠を、わたくしの貴重な品物と\n交換しませんか？";
			onEnterComplete += balloonMove.StartAnimation;
		}
		
		public override void Dispose()
		{
			base.Dispose();
		}

		public static void Load()
		{
			// The numeric argument is passed to the proxy unchanged; the scene is opened only
			// inside the proxy callback, so the list is in hand before Initialize.
			App.proxy.exchangeProxy.Load(
				106,
				(List<ExchangeItemVO> exchangeItemVOs) =>
			{
				SceneLoader.Instance.LoadSceneAsync("ExchangeSoulList", (SceneControllerBase controller) =>
				{
					ExchangeSoulListSceneController controllerWithType = controller as ExchangeSoulListSceneController;
					controllerWithType.Initialize(exchangeItemVOs);
				});
			});
		}

		public void Initialize(List<ExchangeItemVO> exchangeItemVOs)
		{
			_exchangeItemVOs = exchangeItemVOs;
		}

		private void UpdateExchangeItemScrollView()
		{
			// The view is filled before the count check, so an empty list still clears the table
			// before the window appears.
			_exchangeItemListScrollView.Init(_exchangeItemVOs);

			// 交換アイテムが無い場合はアラートして学校画面に戻る
			if (_exchangeItemVOs.Count() <= 0)
			{
				OpenNoExchangeItemWindow();
				return;
			}
		}

		private void OpenNoExchangeItemWindow()
		{
			var window = ConfirmWindow.Build(string.Empty, "交換できる品物がありません", SchoolSceneController.Load, "閉じる");
			WindowManager.OpenWithModal(window);
		}

	}
}
