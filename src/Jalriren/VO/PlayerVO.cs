/*
 * Player stats; id is compared to leave the local player out of fellow lists.
 */
namespace Jalriren.VO
{
	public class PlayerVO
	{
		public int id;
		public int ap;
		public int max_ap;
		public int power;
		public int unit_max_num;
		public int friend_max_num;
	}
}
