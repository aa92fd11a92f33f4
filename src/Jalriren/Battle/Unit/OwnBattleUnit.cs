/*
 * An own-side player unit whose view object is read as a UnitVO.
 */
using Jalriren.VO;

namespace Jalriren.Battle.Unit
{
	public class OwnBattleUnit : PlayerBattleUnit
	{
		public UnitVO unitVO
		{
			get { return (UnitVO)unitVOBase; }
		}
	}
}
