/*
 * Exercises the soul exchange list and detail screens against the host's item and offer state.
 * Setup opens School, reloads the offers from the data file and sets the three counts that matter:
 * items 4001 and 4005 and the reward 901. The helpers find list rows by master code, read child
 * texts and active flags by path, and open a detail by invoking a row's button. The tests then
 * compare screen texts and server counts after each step of a trade.
 */
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Example;
using Jalriren.Core;
using Jalriren.SceneController;
using Scenes.School.Exchange;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Jalriren.Tests
{
    public class ExchangeTests
    {
        private static void Setup(int swords, int magics, int potions)
        {
            // Opening School also starts the host, which must happen before its state is written.
            Game.Open("School");
            Host.server.state["exchange_items"] = JsonNode.Parse(File.ReadAllText(Host.DefaultDataPath()))["exchange_items"].DeepClone();
            Item(4001)["num"] = swords;
            Item(4005)["num"] = magics;
            Item(901)["num"] = potions;
        }

        private static JsonNode Item(int code)
        {
            return Host.server.state["items"].AsArray().First(i => (int)i["code"] == code);
        }

        private static int[] Nums()
        {
            return new[] { 4001, 4005, 901 }.Select(c => (int)Item(c)["num"]).ToArray();
        }

        private static Transform Row(int code)
        {
            ExchangeSoulListItem row = null;
            // The row is assigned inside the wait lambda, so the row found by the last poll is
            // returned; the test fails if none appears within the wait.
            Assert.True(Game.Wait(() => (row = Object.FindObjectsOfType<ExchangeSoulListItem>().FirstOrDefault(r => r.exchangeItemMasterVO.code == code)) != null));
            return row.transform;
        }

        private static Text Text(Transform root, string path)
        {
            return root.Find(path).GetComponent<Text>();
        }

        private static bool Active(Transform root, string path)
        {
            return root.Find(path).gameObject.activeSelf;
        }

        private static Transform OpenDetail(int code)
        {
            Game.Open("ExchangeSoulList");
            // Calls the row's onClick directly instead of using Host.Click, then runs 0.2 s more
            // so the detail texts are filled before they are read.
            Row(code).GetComponent<Button>().onClick.Invoke();
            Assert.True(Game.Wait(() => SceneManager.GetActiveScene().name == "ExchangeSoulDetail"));
            EngineLoop.RunFor(0.2f);
            // The scene controller's transform is the root for the path lookups done by Text and
            // Active.
            return Object.FindObjectOfType<SceneControllerBase>().transform;
        }

        [Fact]
        public void ListShowsOffersAndOpensDetailAndNoOffersReturnsToSchool()
        {
            Setup(12, 7, 2);
            Game.Open("ExchangeSoulList");
            var row = Row(1);
            // Offer 1 asks for 5 of its first soul, has no trade limit and uses no third soul
            // slot.
            Assert.Equal("力の秘薬 5 無制限", string.Join(" ", new[] { "rewardNameText", "requireSoulGO1/RequireItemNum/Num", "limitNumText" }.Select(p => Text(row, p).text)));
            Assert.True(Active(row, "exclamationGO") && !Active(row, "requireSoulGO3"));
            row = Row(2);
            // Offer 2 does use a third soul; with the starting counts 12, 7 and 2 its count colour
            // must not be black, and it shows no exclamation.
            Assert.NotEqual(Color.black, Text(row, "requireSoulGO3/RequireItemNum/Num").color);
            Assert.False(Active(row, "exclamationGO"));

            var detail = OpenDetail(1);
            // 12 souls at 5 each give 12 / 5 = 2 trades available, and 2 rewards are owned against
            // the 99 carry limit.
            Assert.Equal("12 2 / 99 2", string.Join(" ", new[] { "haveSoulGO1/ItemNum", "haveRewardItemNum", "availableRewardItemNum" }.Select(p => Text(detail, p).text)));
            Assert.False(Active(detail, "haveSoulGO3") || Active(detail, "overCarryLimitTextGO"));
            Game.Click("OnClickReturnButton");
            Assert.True(Game.Wait(() => SceneManager.GetActiveScene().name == "ExchangeSoulList"));

            // With an empty offer list the scene shows a message, and closing it returns to
            // School.
            Host.server.state["exchange_items"] = new JsonArray();
            Game.Open("ExchangeSoulList");
            Assert.Equal("交換できる品物がありません", Game.Message());
            Game.Click("closeButton");
            Assert.True(Game.Wait(() => SceneManager.GetActiveScene().name == "School"));
        }

        [Fact]
        public void TradeTakesSoulsAddsRewardAndReloadsList()
        {
            Setup(12, 7, 2);
            OpenDetail(1);
            Game.Click("plusButton");
            Game.Click("plusButton");
            Game.Click("tradeButton");
            Game.Click("yesButton");
            Assert.Equal("交換で「力の秘薬」を2個入手しました。", Game.Message());
            // Two trades take 2 × 5 from 12, leaving 2, and 2 × 3 from 7, leaving 1, and they add
            // 2 to the 2 rewards, giving 4.
            Assert.Equal(new[] { 2, 1, 4 }, Nums());
            Game.Click("closeButton");
            // After the list reloads, offer 1 no longer shows the exclamation.
            Assert.False(Active(Row(1), "exclamationGO"));
        }

        [Fact]
        public void CountStaysWithinAvailableAndCarryLimitBlocksTrade()
        {
            // 98 rewards are owned against a carry limit of 99: one trade fits, but two would
            // reach 100.
            Setup(12, 7, 98);
            var detail = OpenDetail(1);
            var trade = detail.Find("tradeButton").GetComponent<Button>();
            Game.Click("plusButton");
            Assert.True(trade.interactable && !Active(detail, "overCarryLimitTextGO"));
            Game.Click("plusButton");
            Assert.Equal("2", Text(detail, "tradeItemNum").text);
            // At the available maximum of 2 the plus button is gone, and further down at 0 the
            // minus button is gone too.
            Assert.Null(Host.FindButton("plusButton"));
            Assert.True(!trade.interactable && Active(detail, "overCarryLimitTextGO"));
            Game.Click("minusButton");
            Game.Click("minusButton");
            Assert.Equal("0", Text(detail, "tradeItemNum").text);
            Assert.Null(Host.FindButton("minusButton"));
            Assert.False(trade.interactable || Active(detail, "overCarryLimitTextGO"));

            // With require_count1 zeroed on the second offer entry, plus must leave the count at 0
            // after the detail is reopened.
            Host.server.state["exchange_items"][1]["exchangeItemMasterVO"]["require_count1"] = 0;
            detail = OpenDetail(1);
            Game.Click("plusButton");
            Assert.Equal("0", Text(detail, "tradeItemNum").text);
        }

        [Fact]
        public void ExchangeBeyondOwnedSoulsIsRefused()
        {
            Setup(12, 7, 2);
            OpenDetail(1);
            Game.Click("plusButton");
            Game.Click("plusButton");
            // The server count drops to 5 after a count of 2 was chosen, so the trade needing 10
            // is refused and no count changes.
            Item(4001)["num"] = 5;
            Game.Click("tradeButton");
            Game.Click("yesButton");
            Assert.Equal("霊珠が足りないため交換できません", Game.Message());
            Assert.Equal(new[] { 5, 7, 2 }, Nums());
            Game.Click("closeButton");
        }
    }
}
