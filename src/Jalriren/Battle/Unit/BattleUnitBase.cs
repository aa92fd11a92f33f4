/*
 * Base for every unit on the battle screen. It keeps the latest server info, shows HP on a Text on
 * the same object, tracks active buff kinds, and counts down an action timer that
 * BattleUnitManager checks to tell when all motion is done.
 */
using System.Collections.Generic;
using Jalriren.Battle.BattleInfo;
using Jalriren.VO;
using UnityEngine;
using UnityEngine.UI;

namespace Jalriren.Battle.Unit
{
	public class BattleUnitBase : MonoBehaviour
	{
		/// <summary>
		/// Every action is timed at one second.
		/// </summary>
		protected const float ACTION_SEC = 1f;

		public int battleIndex;
		public UnitVOBase unitVOBase;
		public BattleInfo.Unit unitInfo;
		public List<int> buffs = new List<int>();
		protected float _motionLeft;

		public bool isFinished
		{
			get { return _motionLeft <= 0f; }
		}

		/// <summary>
		/// Removing first keeps at most one entry per kind and moves a restarted buff to the end. A
		/// stop message only removes it.
		/// </summary>
		public void BuffNotify(Buff a_buff)
		{
			buffs.Remove(a_buff.ability_kind);
			if (a_buff.start)
			{
				buffs.Add(a_buff.ability_kind);
			}
		}

		public virtual void SyncUnit(BattleInfo.Unit a_info, bool a_full)
		{
			unitInfo = a_info;
			// Requires a Text on the same object; CreatePlayerUnits adds one before calling this.
			GetComponent<Text>().text = "HP " + a_info.real_hp;
		}

		public void BuffCheck()
		{
			if (unitInfo.real_hp <= 0)
			{
				buffs.Clear();
			}
		}

		public virtual void Action(ActionInfo a_info, bool a_afterBattleRecover)
		{
			// An action during after-battle recovery takes no time, so the unit is finished at
			// once.
			_motionLeft = a_afterBattleRecover ? 0f : ACTION_SEC;
		}

		/// <summary>
		/// Must be called every frame by its owner. At 60 fps a one-second action ends after about
		/// 60 calls, and the counter may end slightly below zero.
		/// </summary>
		public void onEnterFrame()
		{
			if (_motionLeft > 0f)
			{
				_motionLeft -= Time.deltaTime;
			}
		}
	}
}
