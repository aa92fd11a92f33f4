/*
 * Links a battle object to the server. Connect starts a poll loop that fetches pending messages
 * about once a second and routes each one by its type to the matching battle method, while Send
 * posts player commands. The battle field doubles as the stop signal, so Disconnect, or connecting
 * a different battle, ends the old loop at its next check.
 */
using System.Collections;
using System.Collections.Generic;
using Jalriren.Battle;
using Jalriren.Battle.BattleInfo;
using Jalriren.Core;
using Jalriren.SceneController;
using Jalriren.VO;
using LitJson;
using UnityEngine;

namespace Jalriren.Proxy
{
    public class FayeProxy : ProxyBase
    {
        /// <summary>
        /// The pause follows each reply, so one cycle lasts the request time plus one second.
        /// </summary>
        private const float POLL_SEC = 1f;

        /// <summary>
        /// Other code reads this field too, such as enemy target buttons; it is null when
        /// disconnected.
        /// </summary>
        public BaseBattle battle;

        public void Connect(BaseBattle a_battle)
        {
            battle = a_battle;
            App.Instance.StartCoroutine(Poll(a_battle));
        }

        public void Disconnect()
        {
            battle = null;
        }

        public void ReturnToTitle()
        {
            // Disconnecting first stops polling before the scene changes.
            Disconnect();
            SchoolSceneController.Load();
        }

        public void Send(string a_cmd, string a_arg)
        {
            WWWForm form = new WWWForm();
            form.AddField("cmd", a_cmd);
            form.AddField("arg", a_arg);
            // Replies are ignored, but a failure still raises ProxyBase's error dialog.
            Post("/battle/cmd", form, json => { });
        }

        private IEnumerator Poll(BaseBattle a_battle)
        {
            WWWForm form = new WWWForm();
            // The battle id is read once, so the loop keeps polling the battle that was current at
            // Connect time.
            form.AddField("battle_id", App.core.currentBattleVO.id);
            while (battle == a_battle)
            {
                WWW www = new WWW(ServerConfig.Instance.apiHost + "/battle/poll", form);
                yield return www;
                // The check runs again after the request, so replies that arrive after a
                // disconnect are dropped. A failed poll shows no dialog and is retried on the next
                // cycle.
                if (battle == a_battle && www.error == null)
                {
                    foreach (JsonData message in JsonMapper.ToObject(www.text)["messages"])
                    {
                        Dispatch(a_battle, (string)message["type"], message["body"]);
                    }
                }
                yield return new WaitForSeconds(POLL_SEC);
            }
        }

        private void Dispatch(BaseBattle b, string a_type, JsonData a_body)
        {
            // Unknown types fall through and are ignored, and a null body maps to the type's
            // default through To.
            switch (a_type)
            {
                case "SyncAll": b.SyncAll(To<List<PlayerDetail>>(a_body)); break;
                case "SyncUnit": b.SyncUnit(To<Unit>(a_body)); break;
                case "PopEnemy": b.PopEnemy(To<Unit>(a_body)); break;
                case "MutateEnemy": b.MutateEnemy(To<List<Unit>>(a_body)); break;
                case "Action": b.Action(To<ActionInfo>(a_body), false); break;
                case "BuffNotify": b.BuffNotify(To<Buff>(a_body)); break;
                case "SyncItem": b.SyncItem(To<SyncItemInfo>(a_body)); break;
                case "HpHot": b.HpHot(To<HotDotInfo>(a_body)); break;
                case "MpHot": b.MpHot(To<HotDotInfo>(a_body)); break;
                case "HpBurst": b.HpBurst(To<HpBurstInfo>(a_body)); break;
                case "Dot": b.Dot(To<HotDotInfo>(a_body)); break;
                case "StancePrepare": b.StancePrepare(To<StancePrepareInfo>(a_body)); break;
                case "NextAutoTarget": b.NextAutoTarget(To<NextAutoTargetInfo>(a_body)); break;
                case "CommandFailed": b.CommandFailed(To<FailedInfo>(a_body)); break;
                // A server-sent Action passes false for its flag, while BattleResult passes true.
                case "BattleResult": b.BattleResult(To<BattleResultVO>(a_body), true); break;
                case "BattleFinished": b.BattleFinished(); break;
                case "SyncPlayers": b.SyncPlayers(To<PlayerDetail>(a_body)); break;
                case "PlayerIds": b.PlayerIds(To<List<int>>(a_body)); break;
                case "ChangeMode": b.ChangeMode(To<List<PlayerDetail>>(a_body)); break;
                case "KnockBack": b.KnockBack(To<PlayerDetail>(a_body)); break;
                case "SortieCmdResponse": b.SortieCmdResponse((bool)a_body["accept"]); break;
                case "WaitCmdResponse": b.WaitCmdResponse((bool)a_body["accept"], a_body); break;
                case "ChangeUnitNotify": b.ChangeUnitNotify((int)a_body["a_slot_no"], (int)a_body["a_battle_index"], (int)a_body["b_slot_no"], (int)a_body["b_battle_index"]); break;
                case "FailedChangeUnitNotify": b.FailedChangeUnitNotify(); break;
                case "MessageNotify": b.MessageNotify(To<MessageNotify>(a_body)); break;
            }
        }
    }
}
