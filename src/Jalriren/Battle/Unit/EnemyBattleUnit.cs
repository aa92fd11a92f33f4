/*
 * Keeps an enemy's battle view in step with server messages: SyncUnit sets liveness from real HP,
 * StancePrepare and Action raise and clear the stance flag, and TargetButtonUpdate turns the
 * liveness and selection flags into the target button's state and label.
 */
using Jalriren.Battle.BattleInfo;
using Jalriren.Core;
using Jalriren.VO;
using UnityEngine.UI;

namespace Jalriren.Battle.Unit
{
	public class EnemyBattleUnit : BattleUnitBase
	{
		public bool targetButtonDisabled;
		public bool targetButtonSelected;
		public bool stancePrepared;

		/// <summary>
		/// The cast throws unless unitVOBase holds an EnemyUnitVO.
		/// </summary>
		public EnemyUnitVO enemyUnitVO
		{
			get { return (EnemyUnitVO)unitVOBase; }
		}

		public override void SyncUnit(BattleInfo.Unit a_info, bool a_full)
		{
			base.SyncUnit(a_info, a_full);
			// A real_hp of 0 or less marks the unit dead. The object is only ever re-shown here,
			// and HideForMutate is what hides it.
			enemyUnitVO.alive = a_info.real_hp > 0;
			if (enemyUnitVO.alive)
			{
				gameObject.SetActive(true);
			}
		}

		public override void Action(ActionInfo a_info, bool a_afterBattleRecover)
		{
			base.Action(a_info, a_afterBattleRecover);
			stancePrepared = false;
		}

		public void HideForMutate()
		{
			gameObject.SetActive(false);
		}

		public void SetTargetButtonDisable(bool a_disable)
		{
			targetButtonDisabled = a_disable;
		}

		public void SetTargetButtonSelect(bool a_select)
		{
			targetButtonSelected = a_select;
		}

		public void TargetButtonUpdate()
		{
			SetTargetButtonDisable(!enemyUnitVO.alive);
			Button button = GetComponentInChildren<Button>(true);
			// The button is also locked while the battle's setAutoTargetReq is set. This needs a
			// connected FayeProxy battle, and that field is null after Disconnect.
			button.interactable = !targetButtonDisabled && !App.proxy.fayeProxy.battle.setAutoTargetReq;
			button.GetComponentInChildren<Text>().text = (targetButtonSelected ? "▶" : "") + unitVOBase.name;
		}

		public void OnClickTargetButton()
		{
			App.proxy.fayeProxy.battle.SetAutoTarget(enemyUnitVO);
		}

		public void StancePrepare(StancePrepareInfo a_info)
		{
			stancePrepared = true;
		}
	}
}
