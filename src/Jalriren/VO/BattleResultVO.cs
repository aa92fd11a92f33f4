/*
 * Carries a battle's numeric result and whether to go home afterwards.
 */
namespace Jalriren.VO
{
	public class BattleResultVO
	{
		public int battle_result;
		public bool goto_home;
	}
}
