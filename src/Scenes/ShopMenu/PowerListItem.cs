/*
 * Shows one purchasable row in the power shop and starts its purchase. Init fills the texts and
 * wires the button. A click disables every row through the controller and asks the server to
 * prepare payment with the item code and age_type. A status of 0 starts a Google Play purchase
 * through GoogleIAB. A status of 1 shows an age-restriction error whose close action returns to
 * the shop menu. Any other status, or a missing one, shows a generic error.
 */
using Jalriren.Core;
using Jalriren.SceneController;
using Jalriren.VO;
using LitJson;
using Prime31;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes.ShopMenu
{
    public class PowerListItem : MonoBehaviour
    {
        [SerializeField]
        private Text price;
        [SerializeField]
        private Text itemName;
        [SerializeField]
        private Text bonus;
        [SerializeField]
        private Text limitTime;
        [SerializeField]
        private GameObject CampaignGO;
        [SerializeField]
        Jalriren.UI.ColorOutlinedTextButton button;

        private PowerShopSceneController _controller;

        public void Init(
            PowerShopSceneController controller,
            List<PowerItemVO> vos,
            PowerItemVO vo,
            int age_type
        )
        {
            _controller = controller;
            // The price gets a yen suffix, and the bonus line shows add_free_point.
            price.text = vo.price + "円";
			itemName.text = vo.name;
            bonus.text = "内ボーナス " + vo.add_free_point + "神力";
			Debug.Log ("limit_time__" + vo.limit_time);
			Debug.Log ("is_campaign::" + vo.is_campaign);
			CampaignGO.SetActive(vo.is_campaign);
            limitTime.text = vo.limit_time;
            // Removes old listeners first so that re-initialising a row does not make one click
            // start several purchases.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => OnClick(vos, vo, age_type));
        }

        private void OnClick(
            List<PowerItemVO> vos,
            PowerItemVO vo,
            int age_type
        )
        {
            // Without a controller the other rows stay enabled while the request is pending.
            if (_controller != null)
                _controller.DisableAllButtons();

            App.proxy.paymentShopProxy.PreparePayment(vo.code, age_type, (JsonData json) =>
            {
                OnPreparePayment(json, vos, vo);
            });
        }

        public void EnableButton()
        {
            button.interactable = true;
        }

        public void DisableButton()
        {
            button.interactable = false;
        }

        private void OnPreparePayment(
            JsonData json,
            List<PowerItemVO> vos,
            PowerItemVO vo
        )
        {
            // Only an integer status is handled; for example, {"status":1} leads to the
            // age-restriction dialog, and a response without "status" goes to the final else
            // branch.
            if (json.Keys.Contains("status"))
            {
                int status = (int)json["status"];
                if (status == 0)
                {
                    StartPayment(vos, vo);
                }
                else if (status == 1)
                {
                    // Closing this error reloads the shop menu, because the item cannot be bought
                    // at this age.
                    var confirmDialog = ConfirmWindow.Build(
                        "エラー",
                        "年齢制限のため、このアイテムを購入できません。",
                        ShopMenuSceneController.Load,
                        "閉じる"
                    );
                    WindowManager.OpenWithModal(confirmDialog, true); 
                }
                else
                {
                    Debug.logger.LogError("PowerItem", "status is error: " + status);

                    // This error's close action is null, so the power shop scene stays open.
                    var confirmDialog = ConfirmWindow.Build(
                        "エラー",
                        "サーバからの応答が正しくありません。運営サポートに問い合わせてください。",
                        null,
                        "閉じる"
                    );
                    WindowManager.OpenWithModal(confirmDialog, true); 
                }
            }
            else
            {
                Debug.logger.LogError("PowerItem", "preparePayment result is error ");

                    var confirmDialog = ConfirmWindow.Build(
                        "エラー",
                        "サーバからの応答が正しくありません。運営サポートに問い合わせてください。",
                        null,
                        "閉じる"
                    );
                    WindowManager.OpenWithModal(confirmDialog, true); 
            }
        }

        /// <summary>
        /// Always takes the Android path.
        /// </summary>
        private void StartPayment(List<PowerItemVO> vos, PowerItemVO vo)
        {
            StartPaymentForAndroid(vos, vo);
        }

        private void StartPaymentForAndroid(List<PowerItemVO> vos, PowerItemVO vo)
        {
            Debug.logger.Log("課金開始 name:" + vo.name + " productID:" + vo.android_product_id);

            // Shows the connecting modal before the store purchase starts; the player's id, as a
            // string, is the second argument to purchaseProduct.
            SceneLoader.Instance.ShowHTTPConnectionModal( "通信中", true );
            GoogleIAB.purchaseProduct(vo.android_product_id, App.core.playerVO.id.ToString());
        }
    }
}
