/*
 * The contract for real-time battle commands: choosing an auto target, syncing, starting, player
 * ids, sortie, wait and turning AI on or off.
 */
using System.Collections.Generic;
using Jalriren.VO;

namespace Jalriren.Proxy
{
    public interface IRealtimeBattleProxy
    {
        void BattleSetAutoTargetCmd(EnemyUnitVO a_target);
        void BattleSyncAllCmd();
        void BattleStartCmd();
        void BattlePlayerIdsCmd();
        void BattleSyncPlayerCmd(List<int> a_playerIds);
        void BattleSortieCmd();
        void BattleWaitCmd();
        void SetAICmd(bool a_isSet);
    }
}
