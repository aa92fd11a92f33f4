/*
 * Turns each battle action into a named command sent through the shared faye proxy, with its one
 * argument converted to a string. Every public method goes through Send, so a command carries at
 * most one argument, and a missing argument is sent as an empty string.
 */
using System.Collections.Generic;
using Jalriren.Core;
using Jalriren.VO;

namespace Jalriren.Proxy
{
    public class RealtimeBattleProxy : IRealtimeBattleProxy
    {
        private void Send(string a_cmd, object a_arg = null)
        {
            App.proxy.fayeProxy.Send(a_cmd, a_arg == null ? string.Empty : a_arg.ToString());
        }

        public void BattleSetAutoTargetCmd(EnemyUnitVO a_target)
        {
            Send("auto_target", a_target.battle_index);
        }

        public void BattleSyncAllCmd()
        {
            Send("sync_all");
        }

        public void BattleStartCmd()
        {
            Send("start");
        }

        public void BattlePlayerIdsCmd()
        {
            Send("player_ids");
        }

        public void BattleSyncPlayerCmd(List<int> a_playerIds)
        {
            // The ids are joined with commas, so [3, 7] sends "3,7" and an empty list sends an
            // empty string.
            Send("sync_player", string.Join(",", a_playerIds));
        }

        public void BattleSortieCmd()
        {
            Send("sortie");
        }

        public void BattleWaitCmd()
        {
            Send("wait");
        }

        public void SetAICmd(bool a_isSet)
        {
            // The flag goes out as a number: true sends 1 and false sends 0.
            Send("ai", a_isSet ? 1 : 0);
        }
    }
}
