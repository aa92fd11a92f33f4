/*
 * Holds one player's battle party. actionInquiry is static, so all parties share it; it starts
 * true, and DisableActionInquiry clears it for all of them.
 */
using System.Collections.Generic;
using Jalriren.Battle.BattleInfo;

namespace Jalriren.VO
{
	public class BattlePartyVO
	{
		public static bool actionInquiry = true;

		public int player_id;
		public List<Unit> units = new List<Unit>();
		public List<UnitVO> unit_vos;

		public static void DisableActionInquiry()
		{
			actionInquiry = false;
		}
	}
}
