/*
 * Quest result; exp is the value shown on the experience result screen.
 */
namespace Jalriren.VO
{
	public class QuestResultVO
	{
		public int exp;
	}
}
