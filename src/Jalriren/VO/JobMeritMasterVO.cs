/*
 * Holds one int cap per stat. The offense and defense caps use the same attribute numbers 1, 2, 3,
 * 10, 11, 12, 20 and 21 as ItemVO.EXP_ATTR_*, and they stay 0 until assigned.
 */
using UnityEngine;

namespace Jalriren.VO
{
	/**
	 * 職業のうま味マスタ情報
	 */
	public class JobMeritMasterVO
	{
		public int hp_cap;
		public int mp_cap;
		public int strength_cap;
		public int dexterity_cap;
		public int intellect_cap;
		public int mind_cap;
		public int agility_cap;
		public int offense_attr1_cap;
		public int offense_attr2_cap;
		public int offense_attr3_cap;
		public int offense_attr10_cap;
		public int offense_attr11_cap;
		public int offense_attr12_cap;
		public int offense_attr20_cap;
		public int offense_attr21_cap;
		public int defense_attr1_cap;
		public int defense_attr2_cap;
		public int defense_attr3_cap;
		public int defense_attr10_cap;
		public int defense_attr11_cap;
		public int defense_attr12_cap;
		public int defense_attr20_cap;
		public int defense_attr21_cap;
		
		public JobMeritMasterVO()
		{
		}
	}
}
