/*
 * Combines exchange master data with the player's held counts and the reward details shown to the
 * player. The required item icons and held counts come in sets numbered 1 to 3, and each icon
 * shares its number with a count.
 */
namespace Jalriren.VO
{
	public class ExchangeItemVO
	{
		public ExchangeItemMasterVO exchangeItemMasterVO;
		public string exchange_require_item_icon_path1;
		public string exchange_require_item_icon_path2;
		public string exchange_require_item_icon_path3;
		public int has_require_item_num1;
		public int has_require_item_num2;
		public int has_require_item_num3;
		public string exchange_reward_item_name;
		public string exchange_reward_item_icon_path;
		public int exchange_reward_item_rarity;
		public int has_reward_item_num;
		public int reward_item_limit_quantity;
		public int tradeAvailableNum;
		public int exchenge_limit_num;
		public bool achived;
	}
}
