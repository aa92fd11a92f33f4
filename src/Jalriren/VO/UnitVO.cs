/*
 * Extends the base unit with maximum HP and MP and the totals of five stats. The offense and
 * defense attribute totals use the same numbered set (1 to 3, 10 to 12, 20 and 21), so the two
 * lists mirror each other.
 */
namespace Jalriren.VO
{
	public class UnitVO : UnitVOBase
	{
		public int max_hp;
		public int max_mp;
		public int total_strength;
		public int total_intellect;
		public int total_agility;
		public int total_dexterity;
		public int total_mind;
		public int total_offense_attr1;
		public int total_offense_attr2;
		public int total_offense_attr3;
		public int total_offense_attr10;
		public int total_offense_attr11;
		public int total_offense_attr12;
		public int total_offense_attr20;
		public int total_offense_attr21;
		public int total_defense_attr1;
		public int total_defense_attr2;
		public int total_defense_attr3;
		public int total_defense_attr10;
		public int total_defense_attr11;
		public int total_defense_attr12;
		public int total_defense_attr20;
		public int total_defense_attr21;
	}
}
