/*
 * Holds one item's master data and per-player state, and derives display and filter facts from
 * item_type and tab_type. copyFrom copies a chosen subset of fields from another item.
 * item_type_label, usable and usable_to_unit classify items by type. is_exclusion_from_list and
 * is_not_show_max_icon decide list filtering, and the latter also reads license and carrier codes
 * from App.core.gameInfoVO. Three static methods have the Comparison<ItemVO> shape and order items
 * by name, sort order or type.
 */
using Jalriren.Core;

namespace Jalriren.VO
{
	/**
	 * アイテムVO
	 */
	public class ItemVO
	{
		/// <summary>
		/// Copies only part of the fields. total_num, unit_id, so, rarity, tab_type,
		/// active_ability_code, exp_attr, exp_value, recive_count, drop_type, is_wday_bonus,
		/// recast_sec and appraisementItemInBag keep this object's own values. Because tab_type is
		/// kept, is_exclusion_from_list on this object still depends on its own tab. A null a_vo
		/// throws on the first field read.
		/// </summary>
		public void copyFrom(ItemVO a_vo) {
			id						= a_vo.id;
			name					= a_vo.name;
			num						= a_vo.num;
			code					= a_vo.code;
			collision				= a_vo.collision;
			icon_path				= a_vo.icon_path;
			item_type				= a_vo.item_type;
			enchant_item_kind		= a_vo.enchant_item_kind;
			limit_quantity			= a_vo.limit_quantity;
			appraisement_item		= a_vo.appraisement_item;
			tradable				= a_vo.tradable;
			important_item			= a_vo.important_item;
			buy_price				= a_vo.buy_price;
			sell_price				= a_vo.sell_price;
			action_for_garden_object = a_vo.action_for_garden_object;
			garden_produceable		= a_vo.garden_produceable;
			description				= a_vo.description;
			trashable				= a_vo.trashable;
			exp_type				= a_vo.exp_type;
			target_kind				= a_vo.target_kind;
			hp						= a_vo.hp;
			mp						= a_vo.mp;
			effect					= a_vo.effect;
			battle_effect			= a_vo.battle_effect;
			doping_type				= a_vo.doping_type;
			item_index				= a_vo.item_index;
			left_msec				= a_vo.left_msec;
			expectation = a_vo.expectation;
		}
		
		/** アイテム種別 */
		public const int ITEM_TYPE_HEAL_HP			= 1;	// HPを回復するアイテム
		/// <summary>
		/// Item type codes are sparse (1–6, 11–13, 16, 20–22, 25, then larger steps up to 999).
		/// item_type_label, usable and usable_to_unit switch on these exact values, so a new type
		/// needs a case in each method where it belongs.
		/// </summary>
		public const int ITEM_TYPE_HEAL_MP			= 2;	// MPを回復するアイテム
		public const int ITEM_TYPE_ENCOUNT			= 3;	// 遭遇率アップアイテム
		public const int ITEM_TYPE_ENCOUNT_RATIO	= 4;	// 遭遇率アップアイテム
		public const int ITEM_TYPE_NAMED_ENCOUNT	= 5;	// ネームド遭遇率アイテム
		public const int ITEM_TYPE_HEAL_AP			= 6;	// APを回復するアイテム
		public const int ITEM_TYPE_RESURRECTION	 	= 11;	// ひとり蘇生させるアイテム
		public const int ITEM_TYPE_JUMP				= 12;	// 任意の地点へ移動するアイテム
		public const int ITEM_TYPE_ANTIDOTE			= 13;	// 解毒アイテム
		public const int ITEM_TYPE_ANTI_STINK		= 16;	// 悪臭の毒を解毒アイテム
		public const int ITEM_TYPE_EXP_UP			= 20;	// 経験値アップアイテム
		public const int ITEM_TYPE_PROFICIENT_EXP_UP	= 21;	// 習熟度経験値アップアイテム
		public const int ITEM_TYPE_SHORTEN_LEAVE_HOME		= 22;	//// 旅立ち時間短縮アイテム
		public const int ITEM_TYPE_FINISH_TRAINING			= 25;	// 修業即終了アイテム
		public const int ITEM_TYPE_APPRAISEMENT			= 50;	//　未鑑定品
		public const int ITEM_TYPE_FISHBAIT			= 60;	//　餌
		public const int ITEM_TYPE_FISH				= 70;	//　魚
		public const int ITEM_TYPE_EQUIPMENT_MATERIAL = 80;	//　生産素材
		public const int ITEM_TYPE_DOPING 			= 90;	//　秘薬
		public const int ITEM_TYPE_DOPING_RANDOM 	= 91;	//　秘薬（合成されるアイテム）
		public const int ITEM_TYPE_EXP_JOB			= 100;	// 経験値増加アイテム
		public const int ITEM_TYPE_EXP_MERIT		= 101;	// 心技体ポイント増加アイテム
		public const int ITEM_TYPE_EXP_PROFICIENT	= 105;	// 熟練度増加アイテム
		public const int ITEM_TYPE_JOB_BOOK			= 110;	// 職業習得書
		public const int ITEM_TYPE_SUMMON			= 120;	// 式姫召喚状
		public const int ITEM_TYPE_RELEASE_LEVEL_CAP		= 125;	// 限界突破石
		public const int ITEM_TYPE_SILVER_TICKET	= 131;	// シルバーガチャの型紙
		public const int ITEM_TYPE_GOLD_TICKET		= 132;	// ゴールドガチャの型紙
		public const int ITEM_TYPE_RAINBOW_TICKET	= 133;	// レインボーガチャの型紙
		public const int ITEM_TYPE_INCREASE_ITEM	= 150;	// 大荷物持ちの秘伝書などの、units配列に含まれるアイテム
		public const int ITEM_TYPE_ENCHANT			= 160;	// 付呪の勾玉
		public const int ITEM_TYPE_RESET_PASSIVE	= 170;	//式姫の秘伝書
		public const int ITEM_TYPE_ACQUIRE_BOOK	= 190;	// 技や術の秘伝書
		public const int ITEM_TYPE_GARDEN_OBJECT	= 200;	// 庭の置物
		public const int ITEM_TYPE_SOUL				= 400;	// 式姫の魂
		public const int ITEM_TYPE_FIELD_KEY		= 500;	// フィールド鍵アイテム
		public const int ITEM_TYPE_STAMP			= 600;	// スタンプ
		public const int ITEM_TYPE_OTHER			= 999;	// その他
		
		/** アイテムのタブ種別 */ 
		public const int TAB_TYPE_STRENGTHENING	= 1; // 強化素材
		/// <summary>
		/// The tab codes run from 1 to 6. is_exclusion_from_list treats any other value, including
		/// 0 when tab_type was never set, as excluded.
		/// </summary>
		public const int TAB_TYPE_SKILL			= 2; // スキル
		public const int TAB_TYPE_APPRAISEMENT	= 3; // 鑑定
		public const int TAB_TYPE_DELIVERY		= 4; // 配達
		public const int TAB_TYPE_MATERIAL		= 5; // 材料
		public const int TAB_TYPE_ETC			= 6; // その他
		
		/** アイテム経験値タイプ */
		public const int ITEM_EXP_TYPE_OFFENSE = 1;//攻撃
		/// <summary>
		/// ItemVOExtension.GetItemTargetParameterTitle treats any exp_type other than OFFENSE (1)
		/// as defense, including 0.
		/// </summary>
		public const int ITEM_EXP_TYPE_DEFENSE = 2;//防御
		
		/** アイテム経験値属性 */
		public const int EXP_ATTR_1  = 1;  // 打撃
		/// <summary>
		/// These use the same numbers as GameInfoVO.ATTRIBUTE_KIND_*.
		/// </summary>
		public const int EXP_ATTR_2  = 2;  // 斬撃
		public const int EXP_ATTR_3  = 3;  // 刺突
		public const int EXP_ATTR_10 = 10; // 火
		public const int EXP_ATTR_11 = 11; // 水
		public const int EXP_ATTR_12 = 12; // 風
		public const int EXP_ATTR_20 = 20; // 聖
		public const int EXP_ATTR_21 = 21; // 呪
		
		/** 秘薬のドーピング種別 */
		public const int DOPING_TYPE_HP = 1;
		/// <summary>
		/// The doping codes hold base stats at 1–7, offense at 11–18, defense at 21–28 and
		/// resistance at 31–38. Each attribute run follows the order 1, 2, 3, 10, 11, 12, 20, 21,
		/// so OFFENSE_ATTR_10 is 14, not 20, and the code cannot be computed by adding to an
		/// attribute number.
		/// </summary>
		public const int DOPING_TYPE_MP = 2;
		public const int DOPING_TYPE_STRENGTH = 3;
		public const int DOPING_TYPE_DEXTERITY = 4;
		public const int DOPING_TYPE_INTELLECT = 5;
		public const int DOPING_TYPE_AGILITY = 6;
		public const int DOPING_TYPE_MIND = 7;
		public const int DOPING_TYPE_OFFENSE_ATTR_1 = 11;
		public const int DOPING_TYPE_OFFENSE_ATTR_2 = 12;
		public const int DOPING_TYPE_OFFENSE_ATTR_3 = 13;
		public const int DOPING_TYPE_OFFENSE_ATTR_10 = 14;
		public const int DOPING_TYPE_OFFENSE_ATTR_11 = 15;
		public const int DOPING_TYPE_OFFENSE_ATTR_12 = 16;
		public const int DOPING_TYPE_OFFENSE_ATTR_20 = 17;
		public const int DOPING_TYPE_OFFENSE_ATTR_21 = 18;
		public const int DOPING_TYPE_DEFENSE_ATTR_1 = 21;
		public const int DOPING_TYPE_DEFENSE_ATTR_2 = 22;
		public const int DOPING_TYPE_DEFENSE_ATTR_3 = 23;
		public const int DOPING_TYPE_DEFENSE_ATTR_10 = 24;
		public const int DOPING_TYPE_DEFENSE_ATTR_11 = 25;
		public const int DOPING_TYPE_DEFENSE_ATTR_12 = 26;
		public const int DOPING_TYPE_DEFENSE_ATTR_20 = 27;
		public const int DOPING_TYPE_DEFENSE_ATTR_21 = 28;
		public const int DOPING_TYPE_RESISTANCE_ATTR_1 = 31;
		public const int DOPING_TYPE_RESISTANCE_ATTR_2 = 32;
		public const int DOPING_TYPE_RESISTANCE_ATTR_3 = 33;
		public const int DOPING_TYPE_RESISTANCE_ATTR_10 = 34;
		public const int DOPING_TYPE_RESISTANCE_ATTR_11 = 35;
		public const int DOPING_TYPE_RESISTANCE_ATTR_12 = 36;
		public const int DOPING_TYPE_RESISTANCE_ATTR_20 = 37;
		public const int DOPING_TYPE_RESISTANCE_ATTR_21 = 38;

		/** ID */
		public int id;
		/** アイテム名 */
		public string name;
		/** アイテム所持数 */
		public int num;
		/** アイテム総所持数 */
		public int total_num;
		/** アイテムコード */
		public int code;
		/** アイテム所属ユニットのコード */
		public int unit_id = -1;
		/** アイコンパス */
		public string icon_path;
		/** ソート順序 */
		public int so;
		/** 衝突判定 */
		public int collision;
		/** レアリティ */
		public int rarity;
		/** アイテム種別 */
		public int item_type;
		/** タブ */
		public int tab_type;
		/** 付呪できる箇所 */
		public int enchant_item_kind;
		/** 報酬にできるアイテム数の上限 */
		public int limit_quantity;
		/** 鑑定アイテムか？ */
		public bool appraisement_item;
		/** トレード可能か？ */
		public bool tradable;
		/** 大切なアイテムか？ */
		public bool important_item;
		/** 購入価格 */
		public int buy_price;
		/** 売却価格 */
		public int sell_price;
		/** アイテムで有効な能力のコード */
		public int active_ability_code;
		/** 庭の置物生産可能かどうか */
		public bool garden_produceable;
		/** 説明文 */
		public string description;
		/** 捨てられる／ハイリアルゴンアイテムかどうか */
		public bool trashable;
		/** アイテム経験値タイプ */
		public int exp_type;
		/** アイテム経験値属性 */
		public int exp_attr;
		/** アイテム経験値の量 */
		public int exp_value;
		/** 枚数をレシートで報酬受け取りできる回数(特別な乙女チケット) */
		public int   recive_count;
		/** ターゲットの種類 */
		public int   target_kind;
		/** 回復HP */
		public int hp;
		/** 回復MP */
		public int mp;
		/** 消費／ダンジョン鍵　補充／天人封印石 （アイテム個別に補足） */ 
		public string effect;
		/** バトル効果 */
		public BattleEffectVO battle_effect;
		
		public int action_for_garden_object;
		
		/** 秘薬のドーピング種別 */
		public int doping_type;
		
		/** 秘薬の補正値 */
		public int item_index;
		
		/** アイテム取得種別 */
		public int drop_type;
		
		/** 運がいいフラグ */
		public bool is_wday_bonus;
		
		/** 有効残り時間(ミリ秒) */
		public int left_msec;
		
		/** 再使用までの時間(秒) */
		public int recast_sec;
		
		/** 期待回数 */
		public double expectation;

		/** 鑑定できるかどうか */
		public bool appraisementItemInBag;
		
		/// <summary>
		/// Maps item_type to a Japanese category label. Several types share a label; for example,
		/// HP and MP potions, resurrection items and both antidotes all give 薬品.
		/// </summary>
		public string item_type_label {
			get {
				// This initial value is always replaced, because every case and the default assign
				// a label, so the result is never empty.
				string itemTypeLabel = string.Empty;
				
				switch ( item_type ) {
				case ITEM_TYPE_HEAL_HP :
				case ITEM_TYPE_HEAL_MP :
					itemTypeLabel = "薬品";
					break;
				case ITEM_TYPE_ENCOUNT :
				case ITEM_TYPE_ENCOUNT_RATIO :
				case ITEM_TYPE_NAMED_ENCOUNT :
				case ITEM_TYPE_HEAL_AP :
					itemTypeLabel = "その他";
					break;
				case ITEM_TYPE_RESURRECTION :
					itemTypeLabel = "薬品";
					break;
				case ITEM_TYPE_JUMP :
					itemTypeLabel = "その他";
					break;
				case ITEM_TYPE_ANTIDOTE :
					itemTypeLabel = "薬品";
					break;
				case ITEM_TYPE_ANTI_STINK :
					itemTypeLabel = "薬品";
					break;
				case ITEM_TYPE_EXP_UP :
					itemTypeLabel = "取得経験値アップ";
					break;
				case ITEM_TYPE_PROFICIENT_EXP_UP :
					itemTypeLabel = "取得熟練度アップ";
					break;
				case ITEM_TYPE_FINISH_TRAINING :
					itemTypeLabel = "修業即終了";
					break;
				case ITEM_TYPE_APPRAISEMENT :
					itemTypeLabel = "未鑑定品";
					break;
				case ITEM_TYPE_FISH			:
					itemTypeLabel = "魚";
					break;
				case ITEM_TYPE_DOPING :
				case ITEM_TYPE_DOPING_RANDOM :
					itemTypeLabel = "秘薬";
					break;
				case ITEM_TYPE_EQUIPMENT_MATERIAL :
					itemTypeLabel = "強化素材";
					break;
				case ITEM_TYPE_EXP_JOB :
					itemTypeLabel = "経験値増加";
					break;
				case ITEM_TYPE_EXP_MERIT :
					itemTypeLabel = "心技体ポイント増加";
					break;
				case ITEM_TYPE_EXP_PROFICIENT :
					itemTypeLabel = "熟練度増加";
					break;
				case ITEM_TYPE_JOB_BOOK :
					itemTypeLabel = "転職許可証";
					break;
				case ITEM_TYPE_SUMMON :
					itemTypeLabel = "式姫の型紙";
					break;
				case ITEM_TYPE_RELEASE_LEVEL_CAP :
					itemTypeLabel = "その他";
					break;
				case ITEM_TYPE_SILVER_TICKET :
				case ITEM_TYPE_GOLD_TICKET :
				case ITEM_TYPE_RAINBOW_TICKET :
					itemTypeLabel = "特別な型紙";
					break;
				case ITEM_TYPE_INCREASE_ITEM :
					itemTypeLabel = "その他";
					break;
				case ITEM_TYPE_ENCHANT :
					itemTypeLabel = "付呪の勾玉";
					break;
				case ITEM_TYPE_ACQUIRE_BOOK :
					itemTypeLabel = "技・術の秘伝書";
					break;
				case ITEM_TYPE_GARDEN_OBJECT :
					itemTypeLabel = "庭の置物";
					break;
				case ITEM_TYPE_FIELD_KEY :
					itemTypeLabel = "フィールド鍵アイテム";
					break;
				case ITEM_TYPE_STAMP :
					itemTypeLabel = "スタンプ";
					break;
				case ITEM_TYPE_OTHER :
					itemTypeLabel = "その他";
					break;
				// Catches types that have no case, such as 22, 60, 170 and 400, and also 0 when
				// item_type was never set; all of these get その他.
				default :
					itemTypeLabel = "その他";
					break;
				}
				
				return itemTypeLabel;
			}
		}
		
		/// <summary>
		/// True for the job, merit and proficiency exp items, exp-up, proficiency-up, both doping
		/// types, AP recovery and ability books. Every other type returns false, including the
		/// HP/MP healing and resurrection items. The two case groups return the same value, so they
		/// act as one list.
		/// </summary>
		public bool usable {
			get {
				bool ret = false;
				switch (item_type) {
					case ITEM_TYPE_EXP_JOB:
					case ITEM_TYPE_EXP_MERIT:
					case ITEM_TYPE_EXP_PROFICIENT: {
						ret = true;
						break;
					}
					case ITEM_TYPE_EXP_UP:
					case ITEM_TYPE_PROFICIENT_EXP_UP:
					case ITEM_TYPE_DOPING:
					case ITEM_TYPE_DOPING_RANDOM:
					case ITEM_TYPE_HEAL_AP: 
					case ITEM_TYPE_ACQUIRE_BOOK:
					{
						ret = true;
						break;
					}
				}
				
				return ret;
			}
		}

		/// <summary>
		/// A subset of usable. It leaves out ITEM_TYPE_EXP_UP, ITEM_TYPE_PROFICIENT_EXP_UP and
		/// ITEM_TYPE_HEAL_AP, so those three are usable but not on a unit.
		/// </summary>
		public bool usable_to_unit {
			get 
			{
				bool ret = false;
				switch (item_type) {
				case ITEM_TYPE_DOPING :
				case ITEM_TYPE_DOPING_RANDOM :							
				case ITEM_TYPE_EXP_JOB :
				case ITEM_TYPE_EXP_MERIT :
				case ITEM_TYPE_EXP_PROFICIENT :
				case ITEM_TYPE_ACQUIRE_BOOK:
				{
					ret = true;
					break;
				}
				}
				
				return ret;
			}
		}
		/// <summary>
		/// A comparison for List.Sort that normalises the result of string.Compare to -1, 0 or 1.
		/// string.Compare uses the current culture and orders null before any string, so items with
		/// a null name sort first. A null x or y throws.
		/// </summary>
		public static int name_Ascending(ItemVO x, ItemVO y) 
		{  
			int comp_ret = string.Compare( x.name, y.name );
			if ( comp_ret == 0 ) {
				return 0;
			}
			else if ( comp_ret < 0 ) {
				return -1;
			}
			
			return 1;
		}
		
		/// <summary>
		/// Compares so with explicit tests rather than subtraction, so large or negative values
		/// cannot overflow. Equal so values return 0, and because List.Sort is unstable their
		/// relative order is not kept.
		/// </summary>
		public static int so_Ascending(ItemVO x, ItemVO y) 
		{  
			if( x.so < y.so ){
				return -1;
			}else if( x.so > y.so ){
				return 1;
			}

			return 0;
        }

		/// <summary>
		/// Returns the raw difference, so only the sign orders the items; for example, 20 against
		/// 400 gives -380. Type codes up to 999 stay far from int overflow.
		/// </summary>
		public static int item_type_Ascending(ItemVO x, ItemVO y) {
			return x.item_type - y.item_type;
        }

		/// <summary>
		/// True when the item is excluded from lists, or when its code equals any of the six
		/// license codes or two carrier codes in App.core.gameInfoVO. The || operator
		/// short-circuits, so the gameInfoVO lookups run only when the tab is one of the six listed
		/// tabs, and App.core.gameInfoVO must be set by then.
		/// </summary>
		public bool is_not_show_max_icon
		{
			get
			{
				if( is_exclusion_from_list 
				    || code == App.core.gameInfoVO.license_cut_code
				    || code == App.core.gameInfoVO.license_pierce_code
				    || code == App.core.gameInfoVO.license_crush_code
				    || code == App.core.gameInfoVO.license_shoot_code
				    || code == App.core.gameInfoVO.license_magic_code
				    || code == App.core.gameInfoVO.license_heal_code
				    || code == App.core.gameInfoVO.carrier_one_code
				    || code == App.core.gameInfoVO.carrier_two_code
				    ){
					return true;	
				}
				return false;
			}
		}
		
		/**
		 * リストから除外するかどうか
		 */
		public bool is_exclusion_from_list
		{
			// Only the six TAB_TYPE_* values keep an item in lists. Any other tab_type returns
			// true, including 0 when it was never set; copyFrom does not fill tab_type.
			get
			{
				switch( tab_type )
				{
				case TAB_TYPE_STRENGTHENING :
				case TAB_TYPE_SKILL :
				case TAB_TYPE_APPRAISEMENT :
				case TAB_TYPE_DELIVERY :
				case TAB_TYPE_MATERIAL :
				case TAB_TYPE_ETC :
					return false;
				}
				return true;
			}
		}
	}
}
