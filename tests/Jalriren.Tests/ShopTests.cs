/*
 * Checks the shop menu and the power shop against the host's player and payment state. It covers
 * power spent on the friend and character limits and on AP, the refusal when power is short, and
 * the age choice leading to rows sorted the same way as the server's items. It also covers the
 * refusals during payment preparation. OpenShop goes through the age confirmation and waits for
 * either a buy row or a message window.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Example;
using Jalriren.Core;
using Scenes.ShopMenu;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Jalriren.Tests
{
    public class ShopTests
    {
        private static JsonNode Player
        {
            get { return Host.server.state["player"]; }
        }

        private static void OpenShop(string ageButton)
        {
            Game.Open("PowerConfirm");
            Game.Click(ageButton);
            // Either a buy row named button or a confirm window counts as arriving, since some
            // cases refuse before any row appears.
            Assert.True(Game.Wait(() => Host.FindButton("button") != null || Object.FindObjectOfType<ConfirmWindow>() != null));
        }

        [Fact]
        public void ShopMenuSpendsPowerOnLimitsAndAp()
        {
            Game.Open("ShopMenu");
            // Power and AP are written after the scene opens, so each purchase below starts from
            // 500 power and 3 AP.
            Player["power"] = 500;
            Player["ap"] = 3;
            var friendMax = (int)Player["friend_max_num"];
            Game.Click("OnClickCampaignBanner");
            Assert.Equal(ServerConfig.Instance.siteHost + "/campaign/2", App.webView.lastUrl);

            Game.Click("OnClickExpandFriendMaxButton");
            Assert.True(Game.Wait(() => Object.FindObjectOfType<PowerYesNoDialog>() != null));
            var dialog = Object.FindObjectOfType<PowerYesNoDialog>();
            Assert.Equal("2/", dialog.currentHaveNum.text);
            Assert.Equal((friendMax + 5).ToString(), dialog.expandMaxNum.text);
            Game.Click("yesButton");
            Assert.Equal("フレンド枠の上限が\n+5増えました", Game.Message());
            Assert.Equal(friendMax + 5, (int)Player["friend_max_num"]);
            // Expanding friends costs 80, so 500 − 80 = 420, and the same 80 is logged as the last
            // metaps record.
            Assert.Equal(420, (int)Player["power"]);
            Assert.Equal("expandfriend:80", App.Instance.metaps.records.Last());
            Game.Click("closeButton");

            var unitMax = (int)Player["unit_max_num"];
            Game.Click("OnClickExpandCharaMaxButton");
            Assert.Equal("式姫所持数", Object.FindObjectOfType<PowerYesNoDialog>().numGroupTitle.text);
            Game.Click("yesButton");
            Assert.Contains("+5", Game.Message());
            Assert.Equal(unitMax + 5, (int)Player["unit_max_num"]);
            Game.Click("closeButton");

            Game.Click("OnClickRecoverPointButton");
            Game.Click("yesButton");
            // AP is refilled to max_ap; together, the character expansion and this refill take
            // power from 420 to 240.
            Assert.Equal("神力を消費して\n行動力を" + Player["max_ap"] + "回復しました", Game.Message());
            Assert.Equal((int)Player["max_ap"], (int)Player["ap"]);
            Assert.Equal(240, (int)Player["power"]);
            Game.Click("closeButton");
        }

        [Fact]
        public void RecoverApWithoutEnoughPowerIsRefused()
        {
            Game.Open("ShopMenu");
            Player["power"] = 50;
            Player["ap"] = 3;
            // The record count is taken first so the test can show that the refusal logs nothing.
            var records = App.Instance.metaps.records.Count;
            Game.Click("OnClickRecoverPointButton");
            Game.Click("yesButton");
            Assert.Equal("神力が足りません。", Game.Message());
            Assert.Equal(3, (int)Player["ap"]);
            Assert.Equal(records, App.Instance.metaps.records.Count);
            Game.Click("closeButton");
        }

        [Fact]
        public void BuyingPowerGoesFromTheAgeChoiceToSortedRowsAndTheUnpayingStore()
        {
            Game.Open("ShopMenu");
            Player["power"] = 500;
            Game.Click("OnClickBuyPowerButton");
            Game.Click("OnClickAdultButton");
            Assert.True(Game.Wait(() => Host.FindButton("button") != null));
            // Row names are read from each child's itemName text in display order.
            var rows = Object.FindObjectOfType<ScrollRect>().content.Cast<Transform>().Select(t => t.gameObject.FindDeep("itemName", false).GetComponent<Text>().text);
            Assert.Equal(Host.server.state["power_items"].AsArray().OrderBy(i => (int)i["sort_order"]).Select(i => (string)i["name"]), rows);

            Game.Click("OnClickTermsOfServiceButton");
            Assert.Equal(ServerConfig.Instance.siteHost + "/terms", App.webView.lastUrl);
            // The purchase only reaches a waiting message; closing it removes the rows, and power
            // stays at 500.
            Game.Click("神力100");
            Assert.Equal("通信中", Game.Message());
            Game.Click("closeButton");
            Assert.Null(Host.FindButton("button"));
            Assert.Equal(500, (int)Player["power"]);
            Game.Click("OnClickReturnButton");
            Assert.True(Game.InScene("ShopMenu"));
        }

        [Fact]
        public void PreparePaymentRefusalsAndNoItems()
        {
            OpenShop("OnClickUnder16Button");
            // Payment state is set after the under-16 choice and before buying; the purchase is
            // refused for age and returns to ShopMenu.
            Host.server.state["payment"] = JsonNode.Parse("{\"monthly_total\": 3000, \"monthly_limits\": {\"1\": 5000}}");
            Game.Click("button");
            Assert.Equal("年齢制限のため、このアイテムを購入できません。", Game.Message());
            Game.Click("closeButton");
            Assert.True(Game.InScene("ShopMenu"));

            var items = Host.server.state["power_items"];
            // The item list is replaced below, so the finally block restores it for later tests
            // that share the host state.
            try
            {
                OpenShop("OnClickAdultButton");
                // Emptying the list after the shop has opened makes the purchase response invalid
                // and keeps the PowerShop scene; opening the shop again with no items refuses
                // entry and returns to ShopMenu.
                Host.server.state["power_items"] = new JsonArray();
                Game.Click("button");
                Assert.StartsWith("サーバからの応答が正しくありません", Game.Message());
                Game.Click("closeButton");
                Assert.True(Game.InScene("PowerShop"));

                OpenShop("OnClickAdultButton");
                Assert.Equal("現在、神力を購入することができません。", Game.Message());
                Game.Click("closeButton");
                Assert.True(Game.InScene("ShopMenu"));
            }
            finally
            {
                Host.server.state["power_items"] = items;
            }
        }
    }
}
