/*
 * Holds one job's master data and the player's state for that job. passive_master and
 * active_master start as empty lists, so they can be iterated before any data is assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace Jalriren.VO
{
	/**
	 * 職業情報
	 */
	public class JobMasterVO
	{
		/** 職業名 */
		public string name;
		/** 職業の説明文 */
		public string description;
		/** 職業習得で消費するアイテムのコード */
		public int open_item_code;
		/** 職業をもう習得してるかどうか */
		public bool is_open;
		/** 現在の職業かどうか */
		public bool is_current_job;
		/** 職業の熟練度LV */
		public int lv;
		/** 職業の種類 */
		public int kind;
		/** 職業の常時発動能力一覧 */
		public List<PassiveStatusVO> passive_master = new List<PassiveStatusVO>();
		/** 職業の能力一覧 */
		public List<ActiveAbilityVO> active_master = new List<ActiveAbilityVO>();
		
		public JobMasterVO()
		{
		}
	}
}
