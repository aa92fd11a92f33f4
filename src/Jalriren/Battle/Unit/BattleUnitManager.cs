/*
 * Owns the battle's unit objects. CreateUnit rebuilds player units from the current battle's
 * parties and enemies from a prefab, then marks creation done. Lookups by unit type and battle
 * index route the heal, damage and burst messages to the right unit, which redraws itself through
 * SyncUnit. Positioning lays players in a column on the left and enemies on the right.
 */
using System.Collections.Generic;
using Jalriren.Battle.BattleInfo;
using Jalriren.Core;
using Jalriren.VO;
using UnityEngine;
using UnityEngine.UI;

namespace Jalriren.Battle.Unit
{
	public class BattleUnitManager : MonoBehaviour
	{
		/// <summary>
		/// Players stand at x -240 and enemies at x 240, rows 80 apart going down.
		/// </summary>
		private const float UNIT_SPACE = 80f;
		private const float PLAYER_X = -240f;
		private const float ENEMY_X = 240f;

		public List<PlayerBattleUnit> playerBattleUnitList = new List<PlayerBattleUnit>();
		public List<EnemyBattleUnit> enemyBattleUnitList = new List<EnemyBattleUnit>();
		public EnemyBattleUnit bossUnit { get; private set; }
		public GameObject enemyUnitPrefab;
		private bool _created;

		public void ClearUnit()
		{
			// Destroy takes effect at the end of the frame, but the lists, the boss and the
			// created flag are cleared at once.
			playerBattleUnitList.ForEach(u => Destroy(u.gameObject));
			enemyBattleUnitList.ForEach(u => Destroy(u.gameObject));
			playerBattleUnitList.Clear();
			enemyBattleUnitList.Clear();
			bossUnit = null;
			_created = false;
		}

		public void CreateUnit()
		{
			ClearUnit();
			CreatePlayerUnits();
			foreach (EnemyUnitVO vo in App.core.currentBattleVO.enemy_unit_vos)
			{
				// Enemies get no SyncUnit here, so their unitInfo stays null until a sync arrives.
				enemyBattleUnitList.Add(Setup(Instantiate(enemyUnitPrefab).GetComponent<EnemyBattleUnit>(), vo.battle_index, vo));
			}
			_created = true;
		}

		public void CreatePlayerUnits()
		{
			foreach (BattlePartyVO party in App.core.currentBattleVO.partys)
			{
				// Parties without unit_vos are skipped. units and unit_vos are read as parallel
				// lists by index.
				if (party.unit_vos == null)
				{
					continue;
				}
				bool own = party.player_id == App.core.playerVO.id;
				for (int i = 0; i < party.units.Count; i++)
				{
					int battleIndex = party.units[i].battle_index;
					// A battle index that already has a player unit is skipped, so a repeated call
					// adds only new units.
					if (GetUnitPlayer(battleIndex) != null)
					{
						continue;
					}
					GameObject go = new GameObject();
					// The Text must exist before SyncUnit, which writes HP into it. The local
					// player's units become OwnBattleUnit, and everyone else's PlayerBattleUnit.
					go.AddComponent<Text>();
					PlayerBattleUnit unit = Setup(own ? go.AddComponent<OwnBattleUnit>() : go.AddComponent<PlayerBattleUnit>(), battleIndex, party.unit_vos[i]);
					unit.playerId = party.player_id;
					unit.SyncUnit(party.units[i], true);
					playerBattleUnitList.Add(unit);
				}
			}
		}

		private T Setup<T>(T unit, int a_battleIndex, UnitVOBase a_vo) where T : BattleUnitBase
		{
			unit.name = a_vo.name;
			// Parents under the manager without keeping the world position, so later localPosition
			// values are relative to it.
			unit.transform.SetParent(transform, false);
			unit.battleIndex = a_battleIndex;
			unit.unitVOBase = a_vo;
			return unit;
		}

		public bool IsCreatedUnit()
		{
			return _created;
		}

		public BattleUnitBase GetBattleUnit(int a_unitType, int a_battleIndex)
		{
			// Type 1 looks among players and type 2 among enemies. Any other type gives null.
			if (a_unitType == 1)
			{
				return GetUnitPlayer(a_battleIndex);
			}
			return a_unitType == 2 ? GetUnitEnemy(a_battleIndex) : null;
		}

		public PlayerBattleUnit GetUnitPlayer(int a_battleIndex)
		{
			// Returns the first unit with that battle index, or null.
			return playerBattleUnitList.Find(u => u.battleIndex == a_battleIndex);
		}

		public EnemyBattleUnit GetUnitEnemy(int a_battleIndex)
		{
			return enemyBattleUnitList.Find(u => u.battleIndex == a_battleIndex);
		}

		public bool HasPlayer(int a_playerId)
		{
			return playerBattleUnitList.Exists(u => u.playerId == a_playerId);
		}

		public void SetPositionUnitPlayer()
		{
			for (int i = 0; i < playerBattleUnitList.Count; i++)
			{
				// Placement follows list order, so the third player (i = 2) goes to (-240, -160).
				playerBattleUnitList[i].transform.localPosition = new Vector3(PLAYER_X, -UNIT_SPACE * i, 0f);
			}
		}

		public void InitPositionUnitEnemy()
		{
			foreach (EnemyBattleUnit enemy in enemyBattleUnitList)
			{
				// Enemies with no info yet, or with pos -1, stay where they are. pos 3 gives (240,
				// -240).
				if (enemy.unitInfo != null && enemy.unitInfo.pos != -1)
				{
					enemy.transform.localPosition = new Vector3(ENEMY_X, -UNIT_SPACE * enemy.unitInfo.pos, 0f);
				}
			}
		}

		public void SetBossUnit(int a_battleIndex)
		{
			// Becomes null if no enemy has that index, which turns off the boss line in
			// BattleUIManager.
			bossUnit = GetUnitEnemy(a_battleIndex);
		}

		public bool AllUnitFinish()
		{
			// True when both lists are empty.
			return playerBattleUnitList.TrueForAll(u => u.isFinished) && enemyBattleUnitList.TrueForAll(u => u.isFinished);
		}

		public void HpHot(HotDotInfo a_info)
		{
			// HOT messages copy one field into the unit's existing info, so other stored values
			// stay. Bursts and DOTs replace the info with the message's unit wholesale.
			SyncTargets(a_info, (u, t) => u.real_hp = t.real_hp);
		}

		public void MpHot(HotDotInfo a_info)
		{
			SyncTargets(a_info, (u, t) => u.real_mp = t.real_mp);
		}

		public void HpBurst(HpBurstInfo a_info)
		{
			SyncTargets(a_info);
		}

		public void Dot(HotDotInfo a_info)
		{
			SyncTargets(a_info);
		}

		private void SyncTargets(HotDotInfo a_info, System.Action<BattleInfo.Unit, BattleInfo.Unit> a_set = null)
		{
			foreach (BattleInfo.Unit target in a_info.targets)
			{
				BattleUnitBase unit = GetBattleUnit(target.unit_type, target.battle_index);
				// Targets that match no current unit are ignored.
				if (unit != null)
				{
					if (a_set != null)
					{
						a_set(unit.unitInfo, target);
					}
					unit.SyncUnit(a_set == null ? target : unit.unitInfo, false);
				}
			}
		}
	}
}
