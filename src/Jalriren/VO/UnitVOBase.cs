/*
 * Holds the name that player units and enemy units share.
 */
namespace Jalriren.VO
{
	public class UnitVOBase
	{
		public string name;
	}
}
