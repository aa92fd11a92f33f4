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

        private static Transform Row(int code)
        {
            ExchangeSoulListItem row = null;
            Assert.True(Game.Wait(() => (row = Object.FindObjectsOfType<ExchangeSoulListItem>().FirstOrDefault(r => r.exchangeItemMasterVO.code == code)) != null));
            return row.transform;
        }

        private static string Text(Transform root, string path)
        {
            return root.Find(path).GetComponent<Text>().text;
        }

        private static Transform OpenDetail(int code)
        {
            Game.Open("ExchangeSoulList");
            Row(code).Find("button").GetComponent<Button>().onClick.Invoke();
            Assert.True(Game.Wait(() => SceneManager.GetActiveScene().name == "ExchangeSoulDetail"));
            EngineLoop.RunFor(0.2f);
            return Object.FindObjectOfType<SceneControllerBase>().transform;
        }

        private static string Message()
        {
            Assert.True(Game.Wait(() => WindowManager.instance.GetComponentInChildren<ConfirmWindow>() != null));
            return WindowManager.instance.GetComponentInChildren<ConfirmWindow>().message.text;
        }

        [Fact]
        public void ListShowsOffersAndOpensDetailAndNoOffersReturnsToSchool()
        {
            Setup(12, 7, 2);
            Game.Open("ExchangeSoulList");
            var row = Row(1);
            Assert.Equal(new[] { "力の秘薬", "1", "5", "3", "無制限" }, new[] { "rewardNameText", "rewardItemNumText", "requireSoulGO1/RequireItemNum/Num", "requireSoulGO2/RequireItemNum/Num", "limitNumText" }.Select(p => Text(row, p)));
            Assert.False(row.Find("requireSoulGO3").gameObject.activeSelf);
            Assert.True(row.Find("exclamationGO").gameObject.activeSelf);
            row = Row(2);
            Assert.Equal("5", Text(row, "limitNumText"));
            Assert.NotEqual(Color.black, row.Find("requireSoulGO3/RequireItemNum/Num").GetComponent<Text>().color);
            Assert.Equal(Color.black, row.Find("requireSoulGO1/RequireItemNum/Num").GetComponent<Text>().color);
            Assert.False(row.Find("exclamationGO").gameObject.activeSelf);

            var detail = OpenDetail(1);
            Assert.Equal(new[] { "12", "7", "2 / 99", "2" }, new[] { "haveSoulGO1/ItemNum", "haveSoulGO2/ItemNum", "haveRewardItemNum", "availableRewardItemNum" }.Select(p => Text(detail, p)));
            Assert.False(detail.Find("haveSoulGO3").gameObject.activeSelf);
            Game.Click("OnClickReturnButton");
            Assert.True(Game.Wait(() => SceneManager.GetActiveScene().name == "ExchangeSoulList"));

            Host.server.state["exchange_items"] = new JsonArray();
            Game.Open("ExchangeSoulList");
            Assert.Equal("交換できる品物がありません", Message());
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
            Assert.Equal("交換で「力の秘薬」を2個入手しました。", Message());
            Assert.Equal(new[] { 2, 1, 4 }, new[] { 4001, 4005, 901 }.Select(c => (int)Item(c)["num"]));
            Game.Click("closeButton");
            Assert.True(Game.Wait(() => SceneManager.GetActiveScene().name == "ExchangeSoulList"));
            Assert.False(Row(1).Find("exclamationGO").gameObject.activeSelf);
        }

        [Fact]
        public void CountStaysWithinAvailableAndCarryLimitBlocksTrade()
        {
            Setup(12, 7, 98);
            var detail = OpenDetail(1);
            var trade = detail.Find("tradeButton").GetComponent<Button>();
            var overLimit = detail.Find("overCarryLimitTextGO").gameObject;
            Assert.Null(Host.FindButton("minusButton"));
            Game.Click("plusButton");
            Assert.True(trade.interactable && !overLimit.activeSelf);
            Game.Click("plusButton");
            Assert.Equal("2", Text(detail, "tradeItemNum"));
            Assert.Null(Host.FindButton("plusButton"));
            Assert.True(!trade.interactable && overLimit.activeSelf);
            Game.Click("minusButton");
            Game.Click("minusButton");
            Assert.Equal("0", Text(detail, "tradeItemNum"));
            Assert.Null(Host.FindButton("minusButton"));
            Assert.False(trade.interactable || overLimit.activeSelf);

            Host.server.state["exchange_items"][1]["exchangeItemMasterVO"]["require_count1"] = 0;
            detail = OpenDetail(1);
            Game.Click("plusButton");
            Assert.Equal("0", Text(detail, "tradeItemNum"));
        }

        [Fact]
        public void ExchangeBeyondOwnedSoulsIsRefused()
        {
            Setup(12, 7, 2);
            OpenDetail(1);
            Game.Click("plusButton");
            Game.Click("plusButton");
            Item(4001)["num"] = 5;
            Game.Click("tradeButton");
            Game.Click("yesButton");
            Assert.Equal("霊珠が足りないため交換できません", Message());
            Assert.Equal(new[] { 5, 7, 2 }, new[] { 4001, 4005, 901 }.Select(c => (int)Item(c)["num"]));
            Game.Click("closeButton");
        }
    }
}
