/*
 * One power item for sale, passed in a list to the power shop.
 */
namespace Jalriren.VO
{
	public class PowerItemVO
	{
		public int code;
		public int sort_order;
		public string name;
		public int price;
		public int add_free_point;
		public string limit_time;
		public bool is_campaign;
		public string android_product_id;
	}
}
