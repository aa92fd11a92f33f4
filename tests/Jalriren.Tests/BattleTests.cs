/*
 * Drives the battle scenes end to end against the in-process host. Each test reloads the battle
 * fixtures from the default data file into the shared server state, opens a scene, and waits on
 * rendered text, the active scene or commands recorded by the server. Some tests call the
 * BaseBattle handlers directly to check how they merge incoming units, items and commands into
 * what the client already holds. Tests that end with a battle still running leave through the
 * title screen.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Example;
using Jalriren.Battle;
using Jalriren.Battle.BattleInfo;
using Jalriren.Battle.Unit;
using Jalriren.Core;
using Jalriren.VO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Jalriren.Tests
{
    public class BattleTests
    {
        /// <summary>
        /// The live battle object behind the Faye proxy; the tests expect it to be null once a
        /// battle has ended and its scene was left.
        /// </summary>
        private static BaseBattle Battle
        {
            get { return App.proxy.fayeProxy.battle; }
        }

        private static JsonNode BattleState(string key)
        {
            return Host.server.state["battle"][key];
        }

        /// <summary>
        /// Starts the host first, because the state is only there once it has started. Then every
        /// battle fixture is replaced with a fresh deep copy from the data file, so edits made by
        /// an earlier test never carry over. Returns the node for one battle type so the caller can
        /// adjust it before the scene opens.
        /// </summary>
        private static JsonNode Reset(string type)
        {
            Game.Start();
            Host.server.state["battles"] = JsonNode.Parse(File.ReadAllText(Host.DefaultDataPath()))["battles"].DeepClone();
            return Host.server.state["battles"][type];
        }

        /// <summary>
        /// Builds a unit message with the four fields these tests vary; every other field keeps its
        /// default.
        /// </summary>
        private static Unit U(int type, int index, int pos, int hp)
        {
            return new Unit { unit_type = type, battle_index = index, pos = pos, real_hp = hp };
        }

        /// <summary>
        /// First throws when the current battle holds no item with that code, which fails the test.
        /// </summary>
        private static ItemVO Owned(int code)
        {
            return App.core.currentBattleVO.item_vos.First(i => i.code == code);
        }

        [Fact]
        public void SoloBattleWonRunsFromStartToTheRegionList()
        {
            Reset("SOLO");
            Game.Open("SoloBattle");
            Assert.True(Game.Shown("▶大妖"));
            Assert.Contains("霧の森", Host.Show());
            Assert.Equal(1, App.core.currentBattleVO.NumPartys());
            Assert.True(Game.Shown("大妖  HP 120"));
            Assert.True(Game.Shown("大妖がひるんだ！"));
            Assert.True(Game.Wait(() => SoundManager.Instance.sePlayer.playingSENames.Contains("WonEffect")));
            Assert.True(Game.InScene("SoloBattleRegionList"));
            Assert.Equal(1, App.core.currentBattleVO.battleResultVO.battle_result);
            Assert.Equal((4000, 4, -1), (Owned(101).left_msec, Owned(101).num, Owned(101).unit_id));
            Assert.Null(Battle);
        }

        [Fact]
        public void LostSoloBattleContinuesForPowerAndIsWon()
        {
            // Removing the tenth timeline entry makes the scripted fight end in defeat, which is
            // what brings up the continue offer checked next.
            Reset("SOLO")["timeline"].AsArray().RemoveAt(9);
            var power = (int)Host.server.state["player"]["power"];
            Game.Open("SoloBattle");
            Assert.True(Game.Shown("20神力で全員を復活させ"));
            Game.Click("続ける");
            Assert.True(Game.Shown("狐火 \"HP 100\""));
            Assert.True(Game.InScene("SoloBattleRegionList"));
            Assert.Equal(1, App.core.currentBattleVO.battleResultVO.battle_result);
            // Continuing costs the 20 power named in the prompt, measured against the server value
            // read before the scene opened.
            Assert.Equal(power - 20, App.core.playerVO.power);
        }

        [Fact]
        public void RaidBattleLostSavesTheLoseFlagAndGoesHome()
        {
            Reset("RAID");
            SavableSingleton<SaveData>.Instance.loseFlg = false;
            Game.Open("RaidBattle");
            Assert.True(Game.Shown("大百足・真  HP 800"));
            Assert.True(Game.Shown("敗北"));
            // The result object is cleared here, so the final assertion only passes if the game
            // writes a new result on its way to School.
            App.core.currentBattleVO.battleResultVO = null;
            Assert.True(Game.InScene("School"));
            Assert.True(SavableSingleton<SaveData>.Instance.loseFlg);
            Assert.Equal(2, App.core.currentBattleVO.battleResultVO.battle_result);
        }

        [Fact]
        public void HandlersKeepTheirRulesAndUnansweredSyncAllEndsInJoinFailed()
        {
            Reset("RAID")["started"] = false;
            Game.Open("RaidBattle");
            Assert.True(Game.Wait(() => Object.FindObjectsOfType<EnemyBattleUnit>().Length == 3));
            var units = Object.FindObjectOfType<BattleUnitManager>();
            // Enemy 21 arrives with pos -1 and zero HP and must be hidden, while enemy 23 is
            // updated without renaming the boss.
            Battle.MutateEnemy(new List<Unit> { U(2, 21, -1, 0), U(2, 23, 0, 800) });
            Assert.Equal("大百足・真", units.bossUnit.name);
            Assert.False(units.GetUnitEnemy(21).gameObject.activeSelf);
            // The target carries only real_mp, so HP staying at 120 shows that the MP heal leaves
            // the unset HP field alone.
            Battle.MpHot(new HotDotInfo { targets = new List<Unit> { new Unit { unit_type = 1, battle_index = 1, real_mp = 30 } } });
            Assert.Equal((120, 30), (units.GetUnitPlayer(1).unitInfo.real_hp, units.GetUnitPlayer(1).unitInfo.real_mp));

            var items = new List<Item> { new Item { code = 101, left_msec = 2500, num = 4 }, new Item { code = 901, num = 1, unit_id = 2 } };
            // Actor is player unit 1. The expected tuple shows item 101 ending at 3500 ms for the
            // 2500 sent while keeping num 4 and unit_id -1, and item 901 taking unit_id 2.
            Battle.Action(new ActionInfo { actor = U(1, 1, 0, 120), items = items, targets = new List<Unit>() }, false);
            Assert.Equal((3500, 4, -1, 2), (Owned(101).left_msec, Owned(101).num, Owned(101).unit_id, Owned(901).unit_id));

            // The counters record which callback each command fires; a later false response must
            // not call the reject callback once the accept callback has run.
            int accepted = 0, rejected = 0;
            Battle.SortieCmd(() => accepted++, () => rejected++);
            Assert.True(Game.Wait(() => accepted == 1));
            Battle.SortieCmdResponse(false);
            Battle.WaitCmd(() => accepted++, body => rejected++);
            Assert.True(Game.Wait(() => accepted == 2));
            Battle.WaitCmdResponse(false);
            Assert.Equal(0, rejected);

            // Only 2001 appears in a sync_player command. Repeating the same list sends nothing
            // new, and the empty list sends one command with no id, which gives exactly the two
            // commands checked below.
            Battle.PlayerIds(new List<int> { 1001, 2001 });
            Assert.True(Game.Wait(() => units.HasPlayer(2001)));
            Battle.PlayerIds(new List<int> { 1001, 2001 });
            Battle.PlayerIds(new List<int>());

            // Closing the server while the raid is marked as started leads to the disconnect
            // message. The host then records four sync_all: commands before the close button
            // returns to School.
            Host.server.state["battle"]["closed"] = true;
            App.core.currentRaidBattle.isBattleStarted = true;
            Assert.True(Game.Shown("サーバと切断"));
            Assert.True(Game.Wait(() => BattleState("cmds").AsArray().Count(c => (string)c == "sync_all:") == 4));
            Assert.Equal(new[] { "sync_player:2001", "sync_player:" }, BattleState("cmds").AsArray().Select(c => (string)c).Where(c => c.StartsWith("sync_player")));
            Game.Click("閉じる");
            Assert.True(Game.InScene("School"));
            Assert.Null(Battle);
        }

        [Fact]
        public void TargetButtonChoosesTheNextAutoTarget()
        {
            var solo = Reset("SOLO");
            solo["owner_id"] = 1;
            // One enemy is set to zero HP before the scene opens, and the test then expects no
            // target button for 鬼火.
            solo["enemies"][1]["real_hp"] = 0;
            Game.Open("SoloBattle");
            Assert.True(Game.Shown("▶大妖"));
            Assert.Null(Host.FindButton("鬼火"));
            Game.Click("河童");
            Assert.True(Game.Shown("▶河童"));
            Assert.DoesNotContain("▶大妖", Host.Show());
            // The chosen target reaches the server as target_index 12 for the first player.
            Assert.Equal(12, (int)BattleState("players")[0]["target_index"]);
            App.proxy.fayeProxy.ReturnToTitle();
        }

        [Fact]
        public void SortieIsAcceptedAndRejectedForAWipedParty()
        {
            Reset("SOLO")["owner_id"] = 1;
            Game.Open("SoloBattle");
            Assert.True(Game.Shown("▶大妖"));
            Game.Click("出撃");
            Assert.True(Game.Shown("出撃しました"));
            // Every unit of the first player is zeroed on the server, so the second sortie is for
            // a wiped party and must be refused.
            foreach (var unit in BattleState("players")[0]["units"].AsArray())
            {
                unit["real_hp"] = 0;
            }
            Game.Click("出撃");
            Assert.True(Game.Shown("出撃できません"));
            Game.Click("オート");
            // The ai field may be absent, hence the nullable read; the wait passes only once it is
            // true.
            Assert.True(Game.Wait(() => (bool?)BattleState("players")[0]["ai"] == true));
            App.proxy.fayeProxy.ReturnToTitle();
        }
    }
}
