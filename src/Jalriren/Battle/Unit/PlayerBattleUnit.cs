/*
 * A player-side unit; Won sets the win flag and sets _motionLeft to ACTION_SEC.
 */
namespace Jalriren.Battle.Unit
{
	public class PlayerBattleUnit : BattleUnitBase
	{
		public int playerId;
		public bool won;

		public void Won()
		{
			won = true;
			_motionLeft = ACTION_SEC;
		}
	}
}
