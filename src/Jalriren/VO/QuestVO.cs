/*
 * Holds one quest's display, progress and reward data as plain fields. In this code, title labels
 * the list cell, status is checked against QuestStatus.Complete to show the receive button, and
 * npc_code reloads that NPC's quest list after the result screen.
 */
namespace Jalriren.VO
{
	public class QuestVO
	{
		public int id;
		public int npc_code;
		public int status;
		public int sort_order;
		public int quest_type;
		public string title;
		public string content;
		public string npc_serif;
		public bool daily_flg;
		public int wday_type;
		public bool consecutive_flg;
		public bool is_auto_accept;
		public string require_item_icon_path;
		public int require_item_rarity;
		public int reward_power;
		public int reward_money;
		public int reward_exp;
		public int reward_soul_num;
		public int reward_soul_code;
		public int reward_item_count;
		public string reward_item_name;
		public bool is_reward_equipment;
		public string reward_item_icon_path;
		public int reward_item_rarity;
		public int completion_count;
		public int progress_count;
		public string completion_target_names;
		public string completion_target_counts;
	}
}
