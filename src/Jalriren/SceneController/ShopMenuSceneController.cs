/*
 * Runs the main shop menu. Initialize shows a banner for the first open payment campaign. The
 * buttons either load the power purchase scene or open PowerYesNoDialog confirmations. A confirmed
 * yes calls paymentShopProxy, and on success reports the spend through metaps.UsePower and shows a
 * result window. Friend expansion first fetches the friend list so the dialog can show the current
 * count; AP recovery polls player state before buying.
 */
using Jalriren.SceneController;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Jalriren.Core;
using Scenes.ShopMenu;
using Jalriren.UI;
using UniLinq;
using Jalriren.VO;

namespace Jalriren.SceneController
{
    public class ShopMenuSceneController : SceneControllerBase
    {
        public override string sceneName { get { return "ShopMenu"; } }

        [SerializeField]
        private GameObject _paymentCampaignBannerGO;
        public GameObject yesNoDialogPrefab;
        public GameObject confirmDialog;

        /// <summary>
        /// Set by setpaymentCampaign and read by OnClickCampaignBanner; null whenever no campaign
        /// is open, in which case the banner is hidden.
        /// </summary>
        private PaymentCampaignVO _openPaymentCampaignVO;

        public override string explainText
        {
            get
            {
                return string.Empty;
            }
        }

        public static void Load()
        {
            SceneLoader.Instance.LoadSceneAsync(
                "ShopMenu", //シーン名
                (SceneControllerBase c) =>
                {
                    (c as ShopMenuSceneController).Initialize();
                }
            );
        }

        public void Initialize()
        {
            setpaymentCampaign();
        }

        /// <summary>
        /// A null campaign list returns without touching the banner, so it keeps its scene state.
        /// When several campaigns are open, the first in list order is shown.
        /// </summary>
        private void setpaymentCampaign()
        {
            if (App.core.PaymentCampaignVOList == null)
            {
                return;
            }

            var openPaymentCampaignVOList = App.core.PaymentCampaignVOList.Where((PaymentCampaignVO vo) => vo.IsOpen).ToList();
            if (openPaymentCampaignVOList.Count > 0)
            {
                _openPaymentCampaignVO = openPaymentCampaignVOList[0];
                _paymentCampaignBannerGO.GetComponent<WWWTexture>().setTexture(_openPaymentCampaignVO.banner_path);
                _paymentCampaignBannerGO.SetActive(true);
            }
            else
            {
                _openPaymentCampaignVO = null;
                _paymentCampaignBannerGO.SetActive(false);
            }
        }

        public void OnClickBuyPowerButton()
        {
            PowerConfirmSceneController.Load();
        }

        /// <summary>
        /// No counts are passed, so haveNum keeps its default of -1 and the dialog hides its count
        /// row.
        /// </summary>
        public void OnClickRecoverPointButton()
        {
            var dialog = PowerYesNoDialog.Build(this.yesNoDialogPrefab,
                "行動力回復",
                "100神力を消費して現在の最大行動力分\nだけ行動力を回復します。\n\n行動力を回復しますか？",
                BuyRecoverAP, null);

            WindowManager.OpenWithModal(dialog, true);
        }

        /// <summary>
        /// Passes the owned unit count, the current maximum and the increase, and false selects the
        /// unit label. For example, 30 owned, a maximum of 50 and an increase of 5 show "30/50"
        /// before and "30/55" after.
        /// </summary>
        public void OnClickExpandCharaMaxButton()
        {
            var dialog = PowerYesNoDialog.Build (this.yesNoDialogPrefab, 
                "式姫の最大所持数の拡張", 
                "80神力を消費して\n式姫の最大所持数を" + App.core.gameInfoVO.increase_unit_max_num_by_item + "つ拡張させることができます。\n\n" + "式姫の最大所持数を拡張しますか？",
				BuyExpandCharaMaxItem,
                null, 
                App.core.unitVOs.Count, 
                App.core.playerVO.unit_max_num,
				App.core.gameInfoVO.increase_unit_max_num_by_item,
				false);

            WindowManager.OpenWithModal(dialog, true);
        }

        public void OnClickExpandFriendMaxButton()
        {
            // The friend count comes from a fresh server request rather than cached state, so the
            // dialog is built and opened only inside the response callback.
            App.proxy.friendProxy.FriendList((List<FriendVO> friendVOList) =>
            {
				var dialog = PowerYesNoDialog.Build (this.yesNoDialogPrefab, 
					"フレンドの最大数の拡張", 
					"80神力を消費して\nフレンドの最大数を" + App.core.gameInfoVO.increase_friend_max_num_by_item + "つ拡張させることができます。\n\n" + "フレンドの最大数を拡張しますか？",
					BuyExpandFriendMaxItem,
                    null, 
                    friendVOList.Count, 
                    App.core.playerVO.friend_max_num,
					App.core.gameInfoVO.increase_friend_max_num_by_item,
					true);

				WindowManager.OpenWithModal(dialog, true);
            }, null);
        }

        private void BuyExpandFriendMaxItem()
        {
			// Buys with the shop code from gameInfoVO. On success it reports 80 power spent,
			// matching the dialog text, and shows the increase amount from gameInfoVO.
			App.proxy.paymentShopProxy.Buy(App.core.gameInfoVO.increase_friend_max_num_shop_code, 3, 1, (PaymentShopVO paymentShopVO) =>
            {
                App.Instance.metaps.UsePower("expandfriend", 80);
                WindowManager.OpenWithModal(
                ConfirmWindow.Build(
                    "確認",
                    "フレンド枠の上限が\n+" + App.core.gameInfoVO.increase_friend_max_num_by_item + "増えました",
                    null,
                    "閉じる"
                    ), true);
            }, null);
        }

        private void BuyExpandCharaMaxItem()
        {
			App.proxy.paymentShopProxy.Buy(App.core.gameInfoVO.increase_unit_max_num_shop_code, 3, 1, (PaymentShopVO paymentShopVO) =>
			{
                App.Instance.metaps.UsePower("expandchara", 80);
				WindowManager.OpenWithModal(
					ConfirmWindow.Build(
						"確認",
						"式姫の最大所持数が\n+" + App.core.gameInfoVO.increase_unit_max_num_by_item + " 増えました",
						null,
						"閉じる"
					), true);
			}, null);
        }

        public void OnClickCampaignBanner()
        {
            // Relies on setpaymentCampaign having stored an open campaign; the banner is active
            // only in that case.
            var url = ServerConfig.Instance.siteHost + _openPaymentCampaignVO.information_url;
            App.webView.Show(url, "キャンペーン", false);
        }

        private void BuyRecoverAP()
        {
            // Polling refreshes player state before BuyAP runs, and the result message reads
            // max_ap after the purchase.
            App.proxy.playerProxy.Polling(() =>
            {
                App.proxy.paymentShopProxy.BuyAP(() => 
				{
                    App.Instance.metaps.UsePower("actionpoint", 100);
					WindowManager.OpenWithModal(ConfirmWindow.Build("確認", "神力を消費して\n行動力を" + App.core.playerVO.max_ap + "回復しました",null,"閉じる"), true);
				}, null);
            }, true);
        }
    }
}
