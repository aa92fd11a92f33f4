/*
 * Covers the event quest list, the quest detail and the accept, cancel and receive flows. The
 * tests edit the host's quest and item state and check screen text, scenes and server status
 * fields. Reset reloads the quests and the event from the data file and sets item 5001 to 3. Tap
 * clicks a button and waits for text it should bring up. One test reads the controller's private
 * list by reflection to check the per-row timers.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Example;
using Jalriren.Core;
using Jalriren.SceneController;
using Scenes.School.Quest;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Jalriren.Tests
{
    public class QuestTests
    {
        private static JsonNode Find(string key, string field, int value)
        {
            // Returns the first element of a server array whose integer field matches, and throws
            // if there is none.
            return Host.server.state[key].AsArray().First(n => (int)n[field] == value);
        }

        private static JsonNode Quest(int id)
        {
            return Find("quests", "id", id);
        }

        private static void Reset()
        {
            Game.Start();
            var data = JsonNode.Parse(File.ReadAllText(Host.DefaultDataPath()));
            Host.server.state["quests"] = data["quests"].DeepClone();
            Host.server.state["event_quest"] = data["event_quest"].DeepClone();
            // The receive tests count from this starting value of 3.
            Find("items", "code", 5001)["num"] = 3;
        }

        private static void Tap(string name, string expect)
        {
            Game.Click(name);
            // The expected text doubles as the failure message.
            Assert.True(Game.Shown(expect), expect);
        }

        [Fact]
        public void EventListSortsRowsCountsWaitingQuestsAndOpensInfoAndRegionList()
        {
            Reset();
            Quest(902)["status"] = 0;
            Quest(902)["sort_order"] = 0;
            // The end date is formatted the way the screen shows it, so the period sentence can be
            // matched exactly.
            var end = System.DateTime.Now.AddDays(20).ToString("MM月dd日 HH:mm");
            Host.server.state["event_quest"]["event_to_value"] = end;
            Game.Open("EventQuest");
            Assert.True(Game.Shown("eventItemNum \"3\""));
            var screen = Host.Show();
            Assert.Contains("開催期間は" + end + "までです。", screen);
            // Each row is located by its position in the screen dump: the first must be present,
            // and all must appear in this order.
            var rows = new[] { "傷薬の奉納", "雪合戦", "雪鬼討伐", "年越しの試練" }.Select(t => screen.IndexOf(t)).ToList();
            Assert.True(rows[0] > 0 && rows.SequenceEqual(rows.OrderBy(i => i)));
            // The per-row list is a private field, so it is read by reflection.
            var items = (List<QuestsListItemVO>)typeof(EventQuestSceneController).GetField("_questListItemVOs", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(Object.FindObjectOfType<EventQuestSceneController>());
            EngineLoop.RunFor(2f);
            // After 2 s a row's timer must have reached 2 s exactly when its quest has status -1;
            // every other row must stay below that.
            Assert.All(items, i => Assert.Equal(i.questVO.status == -1, i.leftSecFromAPICalled.Value >= 2f));

            // Receiving adds 3 of item 5001, taking it from 3 to 6, and the finished row leaves
            // the list.
            Tap("receiveButton", "eventItemNum \"6\"");
            Assert.DoesNotContain("傷薬の奉納", Host.Show());
            Tap("雪鬼討伐", "受注する");
            Game.Click("OnClickReturnButton");
            Assert.True(Game.InScene("EventQuest"));
            Game.Click("イベント地域");
            Assert.True(Game.InScene("SoloBattleRegionList"));
            Game.Click("OnClickReturnButton");
            Assert.True(Game.InScene("EventQuest"));
        }

        [Fact]
        public void EventWithoutQuestsTellsThePlayerAndGoesBackToSchool()
        {
            Reset();
            // npc_code 0 and an end time one minute in the past leave no event quests, so a notice
            // replaces the region button.
            Host.server.state["event_quest"]["npc_code"] = 0;
            Host.server.state["event_quest"]["event_to_value"] = System.DateTime.Now.AddMinutes(-1).ToString("MM月dd日 HH:mm");
            Game.Open("EventQuest");
            Assert.True(Game.Shown("イベント試練がありません"));
            Assert.DoesNotContain("イベント地域", Host.Show());
            Game.Click("closeButton");
            Assert.True(Game.InScene("School"));
        }

        [Fact]
        public void NpcQuestInfoShowsTargetsAndRewardsCancelsAndReceivesToTheList()
        {
            Reset();
            QuestSceneController.Load(101);
            Assert.True(Game.Shown("妖怪退治"));
            Tap("妖怪退治", "キャンセル");
            var screen = Host.Show();
            foreach (var text in new[] { "requireNum \"2\"", "requireItemUnit \"体\"", "rewardMoney \"300 \"", "Name \"鬼\"", "Value \"2\"", "Name \"天狗\"", "Complete \"達成\"" })
            {
                Assert.Contains(text, screen);
            }
            // Cancelling sets quest 101 back to status 0 on the server.
            Tap("orderButton", "試練をキャンセルしました");
            Tap("closeButton", "魂の修練");
            Assert.Equal(0, (int)Quest(101)["status"]);

            // Receiving 魂の修練 must add 3 power and leave quest 102 at status 3.
            var power = (int)Host.server.state["player"]["power"];
            Tap("魂の修練", "achievedStamp");
            Assert.Contains("rewardSoul \"剣の魂x 2\"", Host.Show());
            Assert.Contains("repeatIconGO", Host.Show());
            Tap("decideButton", "報酬を受け取りました");
            Game.Click("closeButton");
            Assert.True(Game.InScene("Quest"));
            Assert.Equal(power + 3, App.core.playerVO.power);
            Assert.Equal(3, (int)Quest(102)["status"]);
        }

        [Fact]
        public void AcceptPlaysTheReturnedStoryElseOpensTheListAndWrongStatusIsRefused()
        {
            Reset();
            Quest(902)["status"] = 0;
            // 雪鬼討伐 returns a story that must be skipped before the Quest scene appears; 雪合戦
            // returns none and goes straight to the list.
            foreach (var title in new[] { "雪鬼討伐", "雪合戦" })
            {
                Game.Open("EventQuest");
                Assert.True(Game.Shown(title));
                Tap(title, "受注");
                Tap("orderButton", "試練を受注しました");
                Game.Click("closeButton");
                if (title == "雪鬼討伐")
                {
                    Assert.True(Game.Wait(() => StoryManager.Instance.gameObject.activeSelf));
                    Game.Click("skipButtonGO");
                }
                Assert.True(Game.Wait(() => !StoryManager.Instance.gameObject.activeSelf && SceneManager.GetActiveScene().name == "Quest"));
            }
            Assert.Equal(1, (int)Quest(901)["status"]);
            Assert.Equal(1, (int)Quest(902)["status"]);
            Tap("雪合戦", "キャンセル");
            Game.Click("OnClickReturnButton");
            Assert.True(Game.Shown("雪鬼討伐"));
            Assert.DoesNotContain("妖怪退治", Host.Show());

            // A further accept of quest 901, which is now at status 1, is refused with a message.
            App.proxy.questProxy.Accept(901, 900, null);
            Assert.True(Game.Shown("この試練は現在その操作ができません"));
            Game.Click("closeButton");
        }

        [Fact]
        public void ReceiveRefusesOverTheItemLimitThenGrantsAndPlaysTheStoryOrShowsTheExp()
        {
            Reset();
            var item = Find("items", "code", 5001);
            // With 8 owned, adding the 3 reward is refused for the item limit; with 3 owned it is
            // granted, taking the count to 6.
            item["num"] = 8;
            Game.Open("EventQuest");
            Assert.True(Game.Shown("傷薬の奉納"));
            // Host.Click runs no frames, so the stamp is not there yet; it appears only once the
            // wait advances the loop.
            Host.Click("傷薬の奉納");
            Assert.DoesNotContain("achievedStamp", Host.Show());
            Assert.True(Game.Shown("achievedStamp"));
            Tap("decideButton", "所持数の上限を超えるため、報酬を受け取れません");
            Game.Click("closeButton");
            // The refusal leaves no modal open and quest 903 still at status 2.
            Assert.Empty(WindowManager.instance.GetComponentsInChildren<WindowModal>());
            Assert.Equal(2, (int)Quest(903)["status"]);

            item["num"] = 3;
            // A missing exp field counts as 0, so the gain of 120 is checked either way.
            var exp = (int?)Host.server.state["player"]["exp"] ?? 0;
            Tap("decideButton", "報酬を受け取りました");
            Game.Click("closeButton");
            Assert.True(Game.Wait(() => StoryManager.Instance.gameObject.activeSelf));
            Assert.Equal(6, (int)item["num"]);
            Assert.Equal(exp + 120, (int)Host.server.state["player"]["exp"]);
            Tap("nextButton", "これで冬を越せそうです。");
            Game.Click("nextButton");
            Assert.True(Game.InScene("Quest"));

            // Setting 903 back to 2 and removing complete_story makes the same receive end in the
            // experience message instead of a story.
            Quest(903)["status"] = 2;
            Quest(903).AsObject().Remove("complete_story");
            Game.Open("EventQuest");
            Assert.True(Game.Shown("傷薬の奉納"));
            Tap("傷薬の奉納", "decideButton [button]");
            Tap("decideButton", "報酬を受け取りました");
            Tap("closeButton", "経験値を 120 獲得しました");
            Game.Click("OnClickReturnButton");
            Assert.True(Game.InScene("Quest"));
        }
    }
}
