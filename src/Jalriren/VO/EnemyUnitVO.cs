/*
 * Enemy unit data: battle_index is the value the auto-target command sends, and alive starts true.
 */
namespace Jalriren.VO
{
	public class EnemyUnitVO : UnitVOBase
	{
		public int battle_index;
		public bool alive = true;
	}
}
