/*
 * Drives the battle screen's text overlay. It shows the field name and a loading indicator at
 * start, then redraws the boss's name and HP every frame once BattleUnitManager has a boss. Action
 * and message notifications go to a SmokeText on the same object, and unit swaps are recorded in a
 * slot-to-battle-index map.
 */
using System.Collections.Generic;
using Jalriren.Battle.BattleInfo;
using Jalriren.Battle.Unit;
using Jalriren.UI.Com;
using Jalriren.VO;
using Scenes.ExpeditionMenu.Battle;
using UnityEngine;
using UnityEngine.UI;

namespace Jalriren.Battle.UI
{
	public class BattleUIManager : MonoBehaviour
	{
		public GameObject wonEffectPrefab;
		public GameObject lostEffectPrefab;
		public UiComLoading loading;
		[SerializeField]
		private Text _fieldNameText;
		[SerializeField]
		private Text _bossText;
		/// <summary>
		/// Maps a slot number to the battle index now in it. Clear empties it.
		/// </summary>
		public Dictionary<int, int> slotBattleIndexes = new Dictionary<int, int>();

		public void Initialize(string a_fieldName)
		{
			_fieldNameText.text = a_fieldName;
			loading.Show();
		}

		public void HideLoading()
		{
			loading.Hide();
		}

		public void Clear()
		{
			_bossText.text = string.Empty;
			slotBattleIndexes.Clear();
		}

		private void Update()
		{
			// The unit manager is looked up every frame instead of being kept. The boss line is
			// refreshed only while a boss is set.
			if (FindObjectOfType<BattleUnitManager>().bossUnit)
			{
				SyncBoss();
			}
		}

		public void SyncBoss()
		{
			BattleUnitBase boss = FindObjectOfType<BattleUnitManager>().bossUnit;
			// Two spaces separate the name and the HP, so "Oni" with 120 HP shows "Oni  HP 120".
			_bossText.text = boss.unitVOBase.name + "  HP " + boss.unitInfo.real_hp;
		}

		public void Action(UnitVO a_unitVO)
		{
			GetComponent<SmokeText>().Show(a_unitVO.name + "の行動", null, true);
		}

		/// <summary>
		/// Writes both slots of a swap, so (1, 5, 2, 7) maps slot 1 to index 5 and slot 2 to index
		/// 7, overwriting earlier entries.
		/// </summary>
		public void ChangeUnitNotify(int a_slotNo, int a_battleIndex, int b_slotNo, int b_battleIndex)
		{
			slotBattleIndexes[a_slotNo] = a_battleIndex;
			slotBattleIndexes[b_slotNo] = b_battleIndex;
		}

		public void MessageNotify(MessageNotify a_msg)
		{
			GetComponent<SmokeText>().Show(a_msg.message, null, true);
		}
	}
}
