/*
 * Tracks the other players in a battle. SyncAll replaces fellows with every non-null entry whose
 * player_id differs from the local player's id.
 */
using System.Collections.Generic;
using Jalriren.Battle.BattleInfo;
using Jalriren.Core;

namespace Jalriren.UI.Battle
{
    public class UiBattleFellowList
    {
        public List<PlayerDetail> fellows = new List<PlayerDetail>();

        public void SyncAll(List<PlayerDetail> a_players)
        {
            fellows = a_players.FindAll(p => p != null && p.player_id != App.core.playerVO.id);
        }
    }
}
