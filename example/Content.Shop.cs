// The host's part: the content of the shop scenes (ShopMenu, PowerConfirm, PowerShop) and their prefabs.
using Jalriren.SceneController;
using Jalriren.UI;
using Scenes.ShopMenu;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class SceneContent
    {
        private static void RegisterShop()
        {
            // The yes/no dialog prefab labels its two buttons in Japanese.
            Prefab<PowerYesNoDialog>("ShopMenu/PowerYesNoDialog", d =>
            {
                d.yesButton.GetComponentInChildren<Text>().text = "はい";
                d.noButton.GetComponentInChildren<Text>().text = "いいえ";
                // Fill made these five count texts as separate direct children of the dialog.
                // Reparenting puts them all under numGroupGO, keeping their local layout.
                foreach (var t in new[] { d.numGroupTitle, d.currentHaveNum, d.currentMaxNum, d.expandHaveNum, d.expandMaxNum })
                {
                    t.transform.SetParent(d.numGroupGO.transform, false);
                }
            });
            Prefab<PowerListItem>("ShopMenu/PowerListItem", i =>
            {
                // Each power row gets a Japanese buy label and a campaign caption under
                // CampaignGO.
                i.FindDeep("button", false).GetComponentInChildren<Text>().text = "購入";
                Child<Text>(i.FindDeep("CampaignGO", false), "Text").text = "キャンペーン";
            });
            Scene<ShopMenuSceneController>("ShopMenu", c =>
            {
                // Fill skips fields whose names contain "Prefab", so the dialog prefab is assigned
                // here. The confirm dialog that Fill created starts hidden.
                c.yesNoDialogPrefab = Resources.Load<GameObject>("ShopMenu/PowerYesNoDialog");
                c.confirmDialog.SetActive(false);
                var banner = c.FindDeep("paymentCampaignBannerGO", false);
                banner.AddComponent<WWWTexture>();
                // The campaign button that Build made from the OnClickCampaignBanner method is
                // moved inside the banner, which loads its image through WWWTexture.
                c.FindDeep("OnClickCampaignBanner", false).transform.SetParent(banner.transform, false);
                ShopLabel(c, "OnClickBuyPowerButton", "神力購入");
                ShopLabel(c, "OnClickRecoverPointButton", "行動力回復");
                ShopLabel(c, "OnClickExpandCharaMaxButton", "式姫所持数拡張");
                ShopLabel(c, "OnClickExpandFriendMaxButton", "フレンド数拡張");
            });
            Scene<PowerConfirmSceneController>("PowerConfirm", c =>
            {
                // The age-check screen gets a message and labels on its three age buttons.
                Child<Text>(c.gameObject, "Message").text = "年齢を選択してください";
                ShopLabel(c, "OnClickUnder16Button", "16歳未満");
                ShopLabel(c, "OnClickUnder20Button", "16〜19歳");
                ShopLabel(c, "OnClickAdultButton", "20歳以上");
            });
            Scene<PowerShopSceneController>("PowerShop", c =>
            {
                // "prefab" is lowercase and the "Prefab" check is case-sensitive, so Fill created
                // a child object for it. That placeholder is hidden, and the field is then
                // replaced with the loaded list item.
                c.FindDeep("prefab", false).SetActive(false);
                Set(c, "prefab", Resources.Load<GameObject>("ShopMenu/PowerListItem"));
                Child<ScrollRect>(c.FindDeep("mainContentGO", false), "PowerItemList");
                ShopLabel(c, "OnClickSpecifiedCommercialTransactionsLawButton", "特定商取引法");
                ShopLabel(c, "OnClickTermsOfServiceButton", "利用規約");
            });
        }

        /// <summary>
        /// Finds the first active object named button anywhere under c and sets the first Text
        /// beneath it. A missing object or text makes this throw.
        /// </summary>
        private static void ShopLabel(Component c, string button, string text)
        {
            c.FindDeep(button, false).GetComponentInChildren<Text>().text = text;
        }
    }
}
