/*
 * Plain data classes carrying battle state and events, such as units, buffs, actions, items and
 * messages. BattleUnitManager routes their contents to units by unit_type and battle_index. The
 * fields are public and in snake_case.
 */
using System.Collections.Generic;

namespace Jalriren.Battle.BattleInfo
{
	public class Unit
	{
		/// <summary>
		/// BattleUnitManager reads 1 as a player unit and 2 as an enemy, and treats anything else
		/// as no unit.
		/// </summary>
		public int unit_type;
		public int battle_index;
		/// <summary>
		/// A pos of -1 leaves an enemy unplaced in InitPositionUnitEnemy.
		/// </summary>
		public int pos;
		public int real_hp;
		public int real_mp;
	}

	public class Buff
	{
		public Unit actor;
		/// <summary>
		/// BattleUnitBase.BuffNotify adds ability_kind when start is true and only removes it
		/// otherwise.
		/// </summary>
		public bool start;
		public int ability_kind;
	}

	public class PlayerDetail
	{
		public int player_id;
		public int target_index;
		public List<Unit> units;
	}

	public class FailedInfo
	{
		public Unit actor;
		public string rejected_cmd;
		public string message;
	}

	public class NextAutoTargetInfo
	{
		public int target_index;
	}

	public class StancePrepareInfo
	{
		public int battle_index;
	}

	public class ActionInfo
	{
		public Unit actor;
		public List<Item> items;
		public List<Unit> targets;
	}

	public class Item
	{
		public int code;
		public int left_msec;
		public int num;
		public int? unit_id;
	}

	public class SyncItemInfo
	{
		public List<Item> items;
	}

	public class HotDotInfo
	{
		public List<Unit> targets;
	}

	/// <summary>
	/// Adds nothing to HotDotInfo. HpBurst applies its targets wholesale, where HpHot copies only
	/// real_hp.
	/// </summary>
	public class HpBurstInfo : HotDotInfo
	{
	}

	public class MessageNotify
	{
		public string message;
	}
}
