/*
 * Holds game-wide settings and master lookups as plain public fields, plus shared code constants
 * for character actions, attributes, equipment slots, target kinds and party status. Other code
 * reads it through App.core.gameInfoVO. ItemVO compares item codes against the license and carrier
 * codes, and ItemVOExtension resolves ability codes through active_abilities. Apart from level_cap
 * and the static kanji_text, every field keeps its zero, false or null default until something
 * assigns it.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


namespace Jalriren.VO
{
	public class GameInfoVO
	{
		/// <summary>
		/// ACTION_DEFAULT is 0, which is also the value of any int field that was never assigned,
		/// so an action code that was never set reads as the default action.
		/// </summary>
		public const int ACTION_DEFAULT    = 0; //非表示グラフィック、通常のキャラ立ち絵
		public const int ACTION_SIT_ON     = 1; //ガーデン内配置用(しゃがみ)
		public const int ACTION_SIT_TOWARD = 2; //ガーデン内配置用(はなれ)
		public const int ACTION_ATTACK     = 3; //ガーデン内配置用(戦闘)
		
		/// <summary>
		/// The attribute codes come in gapped groups (0–3, 10–12, 20–21). ItemVO.EXP_ATTR_* uses
		/// the same numbers, so code that branches on attributes has to list each value rather than
		/// test a range.
		/// </summary>
		public const int ATTRIBUTE_KIND_0  = 0; //無属性
		public const int ATTRIBUTE_KIND_1  = 1; //物理打撃属性
		public const int ATTRIBUTE_KIND_2  = 2; //物理斬撃属性
		public const int ATTRIBUTE_KIND_3  = 3; //物理刺突属性
		public const int ATTRIBUTE_KIND_10 = 10; //火属性
		public const int ATTRIBUTE_KIND_11 = 11; //水属性
		public const int ATTRIBUTE_KIND_12 = 12; //風属性
		public const int ATTRIBUTE_KIND_20 = 20; //聖属性
		public const int ATTRIBUTE_KIND_21 = 21; //呪属性
		
		/** 装備部位) */
		public const int ITEM_EQUIP_TYPE_WEAPON 		= 1;//武器
		/// <summary>
		/// The slot codes run from 1 to 7 with no entry for 0, so an unset slot value matches none
		/// of them.
		/// </summary>
		public const int ITEM_EQUIP_TYPE_SHIELD 		= 2;//盾
		public const int ITEM_EQUIP_TYPE_ARMOR 			= 3;//鎧
		public const int ITEM_EQUIP_TYPE_ARM 			= 4;//兜
		public const int ITEM_EQUIP_TYPE_LOWER_PART 	= 5;//小手
		public const int ITEM_EQUIP_TYPE_ACCESSORY 		= 6;//具足
		public const int ITEM_EQUIP_TYPE_ITEM 			= 7;//装飾品
		
		/** ターゲットの種類 */
		public const int TARGET_KIND_INVALID 	= 0;//無効
		/// <summary>
		/// Target kinds skip 5, 8 and 9. ItemVO.target_kind holds values of this kind.
		/// </summary>
		public const int TARGET_KIND_ALLY_ONE 	= 1;//味方ひとり
		public const int TARGET_KIND_ALLY_PARTY	= 2;//味方パーティ
		public const int TARGET_KIND_ALLY_ALL 	= 3;//味方全員
		public const int TARGET_KIND_ALLY_SELF 	= 4;//使用者
		public const int TARGET_KIND_ALLY_DEAD 	= 6;//死亡した味方ひとり
		public const int TARGET_KIND_ALLY_ALL_DEAD	= 7;//死亡した味方全員
		public const int TARGET_KIND_ENEMY_ONE 	= 10;//敵ひとり
		public const int TARGET_KIND_ENEMY_ALL 	= 11;//敵全員
		
		/** パーティーステータス */
		public const int PARY_STATUS_WAIT		= -1;		// 待機中
		/// <summary>
		/// Party status is not ordered by meaning: waiting is -1, sortie is 0 and wiped is -2. A
		/// test such as status &lt; 0 therefore matches both waiting and wiped, so compare with
		/// equality.
		/// </summary>
		public const int PARY_STATUS_SORTIE		= 0;		// 出撃中 
		public const int PARY_STATUS_WIPED		= -2;		// 壊滅 
		
		public bool battle_sp;
		public bool battle_restart;
		public int max_current_quest_count;
		public int   exhibit_market_max_count;
		public int   exhibit_market_limit_price;
		public double exhibit_market_charge;
		public int max_exhibit_count;
		public int exhibit_limit_price;
		public int max_garden_shikihime_count;
		public int limit_important_item_count;
		/// <summary>
		/// Starts at 99, so a level cap exists even before any value is assigned.
		/// </summary>
		public int level_cap = 99;
		public int unit_max_num;
		public int limit_money;
		public bool guild_function_enable;
		
		/// <summary>
		/// A static table shared by all instances that maps an index from 0 to 20 to its kanji
		/// numeral. For example, kanji_text[12] is "拾弐". An index below 0 or above 20 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static string[] kanji_text = new string[]{"零", "壱", "弐", "参", "肆", "伍", "陸", "漆", "捌", "玖", "拾","拾壱","拾弐", "拾参","拾肆",
			"拾伍","拾陸","拾漆","拾捌","拾玖","弐拾"};
		/// <summary>
		/// These three fields are typed as object, so readers have to cast to whatever shape was
		/// stored in them.
		/// </summary>
		public object   guild_symbols ;
		public object   guild_bases ;
		public object   guild_policies ;

		public int exhibit_require_scenario_code;
		public int retry_appraisement_item_code;
		
		/** ユニット数増加のためのアイテムコード */
		public int increase_unit_max_num_item_code;
		/** ユニット数増加のためのアイテム数 */
		public int increase_unit_max_num_by_item;
		/** ユニット数増加のためのショップコード */
		public int increase_unit_max_num_shop_code;
		/** フレンド数増加のためのアイテムコード */
		public int increase_friend_max_num_item_code;
		/** フレンド数増加のためのアイテム数 */
		public int increase_friend_max_num_by_item;
		/** フレンド数増加のためのショップコード */
		public int increase_friend_max_num_shop_code;
		/** バッグ（アイテムYERUNOKAZUZOUKA） */
		public int increase_bag_limit_quantity_item_code;
		public List<int>   production_equipment_codes;
		public List<AbilityNameMasterVO>   magic_names;
		public List<AbilityNameMasterVO>   skill_names;
		public List<AbilityNameMasterVO>   passive_ability_names;
		public Dictionary<string,BattleEffectVO>   battle_effect_vos;
		/// <summary>
		/// Keyed by ability code. ItemVOExtension.GetActiveAbilityMasterVO looks up
		/// ItemVO.active_ability_code here and returns null on a miss. If this dictionary is null,
		/// that lookup throws instead.
		/// </summary>
		public Dictionary<int,ActiveAbilityMasterVO>   active_abilities;
		public int change_name_power;
		public int super_compose_power;
		public int solo_continue_power;
		public int passive_reset_item_code;
		public string passive_reset_item_name;
		public int silver_ticket_code;
		public int gold_ticket_code;
		public int rainbow_piece_code;
		public int peach_pattern_code;
		public int license_cut_code;
		/// <summary>
		/// The six license codes and the two carrier codes are compared with ItemVO.code in
		/// is_not_show_max_icon. An item whose code equals any of them gets true there.
		/// </summary>
		public int license_pierce_code;
		public int license_crush_code;
		public int license_shoot_code;
		public int license_magic_code;
		public int license_heal_code;
		public int carrier_one_code;
		public int carrier_two_code;
		public int   sword_soul_item_code;
		public int   spear_soul_item_code;
		public int   axe_soul_item_code;
		public int   bow_soul_item_code;
		public int   magic_soul_item_code;
		public int   heal_soul_item_code;
		public int   almighty_soul_item_code;
		public Dictionary<int,ItemVO>   soulItemMasters;
		public int   require_gold_gacha_charge_point;
		public int   require_chain_gold_gacha_charge_point;
		public int   chain_gold_gacha_exec_count;
		public int   require_skill_book_gacha_charge_point;
		public int   require_chain_skill_book_gacha_charge_point;
		public int   chain_skill_book_gacha_exec_count;
		public int   gold_gacha_get_rainbow_piece_count;
		public int require_rainbow_gacha_rainbow_piece_count;
		public int require_rainbow_gacha_plus_rainbow_piece_count;
		public int require_special_gacha_peach_count;
		public int   money_produceable_facility_code;
		public int   soul_produceable_facility_code;
		public int   weapon_material_produceable_facility_code;
		public int   armor_material_produceable_facility_code;
		public int   katagami_produceable_facility_code;
		public int matching_poll_interval;
		public int use_ap_for_travel_finish;
		public int travel_sec;
		public int max_group_chat_member_count;
		public int max_blocks;
		public int recover_ap_sec;
		
		public GameInfoVO()
		{
		}
	}
}
