/*
 * Bundles an event's quest list with its event item and count, its period texts, its banner and
 * the NPC's line.
 */
using System.Collections.Generic;

namespace Jalriren.VO
{
	public class EventQuestVO
	{
		public List<QuestVO> quest_list;
		public ItemVO event_item_vo;
		public int event_item_num;
		public string event_to_value;
		public string receiving_period_value;
		public string banner_img_path;
		public bool event_region_flg;
		public string npc_serif;
	}
}
