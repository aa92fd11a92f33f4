/*
 * Master data for an exchange entry, with three required counts.
 */
namespace Jalriren.VO
{
	public class ExchangeItemMasterVO
	{
		public int code;
		public string content;
		public int reward_item_count;
		public int require_count1;
		public int require_count2;
		public int require_count3;
	}
}
