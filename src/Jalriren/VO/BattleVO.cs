/*
 * Describes a battle and merges player data from the battle server into its parties. The sync
 * method passes each usable player to FromBattleServerPlayer, which finds or creates the party by
 * player_id.
 */
using System.Collections.Generic;
using Jalriren.Battle.BattleInfo;

namespace Jalriren.VO
{
	public class BattleVO
	{
		public enum BattleType
		{
			SOLO,
			RAID
		}

		public int id;
		public BattleType battleType;
		public BattleResultVO battleResultVO;
		public int owner_id;
		public string bgm_path;
		public string field_name;
		public List<string> effect_paths = new List<string>();
		public List<BattlePartyVO> partys = new List<BattlePartyVO>();
		public List<EnemyUnitVO> enemy_unit_vos = new List<EnemyUnitVO>();
		public List<ItemVO> item_vos = new List<ItemVO>();

		public int NumPartys()
		{
			return partys.Count;
		}

		public void FromBattleServerSyncAll(List<PlayerDetail> a_players)
		{
			foreach (PlayerDetail player in a_players)
			{
				// Null entries and entries with player_id 0 are skipped.
				if (player != null && player.player_id != 0)
				{
					FromBattleServerPlayer(player);
				}
			}
		}

		public void FromBattleServerPlayer(PlayerDetail a_player)
		{
			BattlePartyVO party = partys.Find(p => p.player_id == a_player.player_id);
			if (party == null)
			{
				party = new BattlePartyVO { player_id = a_player.player_id };
				partys.Add(party);
			}
			// When units are missing, the party keeps its earlier list. When one id appears twice,
			// the later entry's units win.
			if (a_player.units != null)
			{
				party.units = a_player.units;
			}
		}
	}
}
