/*
 * Extension methods on ItemVO that turn its type codes into display text and look up related data.
 * GetItemTargetParameterTitle picks a label for the stat an item raises. GetDopingItemUnitValue
 * reads the matching current stat from a UnitVO. GetActiveAbilityMasterVO resolves
 * active_ability_code through App.core.gameInfoVO.active_abilities. The first two methods switch
 * over the same doping codes, so a new doping type has to be added to both.
 */
using UnityEngine;
using Jalriren.Core;

namespace Jalriren.VO
{
	/**
	 * ItemVO extensin method
	 */
	public static class ItemVOExtension
	{
		/**
		 * ドーピングのパラメータタイトルを取得
		 */
		public static string GetItemTargetParameterTitle(this ItemVO itemVO)
		{
			// Stays empty for every item type other than exp-job, merit, doping and
			// exp-proficient. It also stays empty for doping codes that have no case, which
			// includes the resistance codes 31–38.
			string title = string.Empty;
			
			switch( itemVO.item_type )
			{
			case ItemVO.ITEM_TYPE_EXP_JOB :
				title = "Exp";
				break;
			case ItemVO.ITEM_TYPE_EXP_MERIT :
				title = "心技体";
				break;
			case ItemVO.ITEM_TYPE_DOPING :
				// An unknown doping_type leaves title empty, and the outer break that follows
				// still runs.
				switch( itemVO.doping_type )
				{
				case ItemVO.DOPING_TYPE_HP :
					title = "HP";
					break;
				case ItemVO.DOPING_TYPE_MP :
					title = "MP";
					break;
				case ItemVO.DOPING_TYPE_STRENGTH :
					title = "筋力";
					break;
				case ItemVO.DOPING_TYPE_INTELLECT :
					title = "知力";
					break;
				case ItemVO.DOPING_TYPE_AGILITY :
					title = "素早さ";
					break;
				case ItemVO.DOPING_TYPE_DEXTERITY :
					title = "器用さ";
					break;
				case ItemVO.DOPING_TYPE_MIND :
					title = "精神力";
					break;
				case ItemVO.DOPING_TYPE_OFFENSE_ATTR_1 :
					title = "攻撃ー打撃";
					break;
				case ItemVO.DOPING_TYPE_OFFENSE_ATTR_2 :
					title = "攻撃ー斬撃";
					break;
				case ItemVO.DOPING_TYPE_OFFENSE_ATTR_3 :
					title = "攻撃ー刺突";
					break;
				case ItemVO.DOPING_TYPE_OFFENSE_ATTR_10 :
					title = "攻撃ー火";
					break;
				case ItemVO.DOPING_TYPE_OFFENSE_ATTR_11 :
					title = "攻撃ー水";
					break;
				case ItemVO.DOPING_TYPE_OFFENSE_ATTR_12 :
					title = "攻撃ー風";
					break;
				case ItemVO.DOPING_TYPE_OFFENSE_ATTR_20 :
					title = "攻撃ー聖";
					break;
				case ItemVO.DOPING_TYPE_OFFENSE_ATTR_21 :
					title = "攻撃ー呪";
					break;
				case ItemVO.DOPING_TYPE_DEFENSE_ATTR_1 :
					title = "防御ー打撃";
					break;
				case ItemVO.DOPING_TYPE_DEFENSE_ATTR_2 :
					title = "防御ー斬撃";
					break;
				case ItemVO.DOPING_TYPE_DEFENSE_ATTR_3 :
					title = "防御ー刺突";
					break;
				case ItemVO.DOPING_TYPE_DEFENSE_ATTR_10 :
					title = "防御ー火";
					break;
				case ItemVO.DOPING_TYPE_DEFENSE_ATTR_11 :
					title = "防御ー水";
					break;
				case ItemVO.DOPING_TYPE_DEFENSE_ATTR_12 :
					title = "防御ー風";
					break;
				case ItemVO.DOPING_TYPE_DEFENSE_ATTR_20 :
					title = "防御ー聖";
					break;
				case ItemVO.DOPING_TYPE_DEFENSE_ATTR_21 :
					title = "防御ー呪";
					break;
				}
				break;
			case ItemVO.ITEM_TYPE_EXP_PROFICIENT :
				// Any exp_type other than ITEM_EXP_TYPE_OFFENSE takes the defense branch,
				// including unset 0. For example, exp_type 2 with exp_attr 10 gives 防御ー火, and an
				// exp_attr with no case leaves the title empty.
				if( itemVO.exp_type == ItemVO.ITEM_EXP_TYPE_OFFENSE ) {
					switch( itemVO.exp_attr ) {
					case ItemVO.EXP_ATTR_1 :
						title = "攻撃ー打撃";
						break;
					case ItemVO.EXP_ATTR_2 :
						title = "攻撃ー斬撃";
						break;
					case ItemVO.EXP_ATTR_3 :
						title = "攻撃ー刺突";
						break;
					case ItemVO.EXP_ATTR_10 :
						title = "攻撃ー火";
						break;
					case ItemVO.EXP_ATTR_11 :
						title = "攻撃ー水";
						break;
					case ItemVO.EXP_ATTR_12 :
						title = "攻撃ー風";
						break;
					case ItemVO.EXP_ATTR_20 :
						title = "攻撃ー聖";
						break;
					case ItemVO.EXP_ATTR_21 :
						title = "攻撃ー呪";
						break;
					}
				}
				else {
					switch( itemVO.exp_attr ) {
					case ItemVO.EXP_ATTR_1 :
						title = "防御ー打撃";
						break;
					case ItemVO.EXP_ATTR_2 :
						title = "防御ー斬撃";
						break;
					case ItemVO.EXP_ATTR_3 :
						title = "防御ー刺突";
						break;
					case ItemVO.EXP_ATTR_10 :
						title = "防御ー火";
						break;
					case ItemVO.EXP_ATTR_11 :
						title = "防御ー水";
						break;
					case ItemVO.EXP_ATTR_12 :
						title = "防御ー風";
						break;
					case ItemVO.EXP_ATTR_20 :
						title = "防御ー聖";
						break;
					case ItemVO.EXP_ATTR_21 :
						title = "防御ー呪";
						break;
					}
				}
				break;
			}
			
			return title;
		}
		
		/**
		 * ドーピングアイテムのユニットに対する値を取得
		 */
		public static int GetDopingItemUnitValue(this ItemVO itemVO, UnitVO unitVO)
		{
			// Every type other than ITEM_TYPE_DOPING, including ITEM_TYPE_DOPING_RANDOM, returns 0
			// before unitVO is touched, so unitVO may be null for those items.
			if( itemVO.item_type != ItemVO.ITEM_TYPE_DOPING )
			{
				return 0;
			}
			
			int value = 0;
			
			// HP and MP read max_hp and max_mp, and every other stat reads its total_* value.
			// Resistance codes and unknown codes match no case and return 0 without reading
			// unitVO.
			switch( itemVO.doping_type )
			{
			case ItemVO.DOPING_TYPE_HP :
				value = unitVO.max_hp;
				break;
			case ItemVO.DOPING_TYPE_MP :
				value = unitVO.max_mp;
				break;
			case ItemVO.DOPING_TYPE_STRENGTH :
				value = unitVO.total_strength;
				break;
			case ItemVO.DOPING_TYPE_INTELLECT :
				value = unitVO.total_intellect;
				break;
			case ItemVO.DOPING_TYPE_AGILITY :
				value = unitVO.total_agility;
				break;
			case ItemVO.DOPING_TYPE_DEXTERITY :
				value = unitVO.total_dexterity;
				break;
			case ItemVO.DOPING_TYPE_MIND :
				value = unitVO.total_mind;
				break;
			case ItemVO.DOPING_TYPE_OFFENSE_ATTR_1 :
				value = unitVO.total_offense_attr1;
				break;
			case ItemVO.DOPING_TYPE_OFFENSE_ATTR_2 :
				value = unitVO.total_offense_attr2;
				break;
			case ItemVO.DOPING_TYPE_OFFENSE_ATTR_3 :
				value = unitVO.total_offense_attr3;
				break;
			case ItemVO.DOPING_TYPE_OFFENSE_ATTR_10 :
				value = unitVO.total_offense_attr10;
				break;
			case ItemVO.DOPING_TYPE_OFFENSE_ATTR_11 :
				value = unitVO.total_offense_attr11;
				break;
			case ItemVO.DOPING_TYPE_OFFENSE_ATTR_12 :
				value = unitVO.total_offense_attr12;
				break;
			case ItemVO.DOPING_TYPE_OFFENSE_ATTR_20 :
				value = unitVO.total_offense_attr20;
				break;
			case ItemVO.DOPING_TYPE_OFFENSE_ATTR_21 :
				value = unitVO.total_offense_attr21;
				break;
			case ItemVO.DOPING_TYPE_DEFENSE_ATTR_1 :
				value = unitVO.total_defense_attr1;
				break;
			case ItemVO.DOPING_TYPE_DEFENSE_ATTR_2 :
				value = unitVO.total_defense_attr2;
				break;
			case ItemVO.DOPING_TYPE_DEFENSE_ATTR_3 :
				value = unitVO.total_defense_attr3;
				break;
			case ItemVO.DOPING_TYPE_DEFENSE_ATTR_10 :
				value = unitVO.total_defense_attr10;
				break;
			case ItemVO.DOPING_TYPE_DEFENSE_ATTR_11 :
				value = unitVO.total_defense_attr11;
				break;
			case ItemVO.DOPING_TYPE_DEFENSE_ATTR_12 :
				value = unitVO.total_defense_attr12;
				break;
			case ItemVO.DOPING_TYPE_DEFENSE_ATTR_20 :
				value = unitVO.total_defense_attr20;
				break;
			case ItemVO.DOPING_TYPE_DEFENSE_ATTR_21 :
				value = unitVO.total_defense_attr21;
				break;
			}
			
			return value;
		}

		public static ActiveAbilityMasterVO GetActiveAbilityMasterVO(this ItemVO itemVO)
		{
			// A null item returns null without touching gameInfoVO.
			if( itemVO == null )
			{
				return null;
			}
			
			int code = itemVO.active_ability_code;
			
			ActiveAbilityMasterVO activeAbilityMasterVO;
			// TryGetValue avoids the KeyNotFoundException that the indexer would throw. A miss is
			// logged with the tag "Error" together with the code and returns null, so callers have
			// to check for null.
			if(  App.core.gameInfoVO.active_abilities.TryGetValue(code,out activeAbilityMasterVO) == false )
			{
				Debug.logger.LogError("Error", "[ItemVO.GetActiveAbilityMasterVO] not found ActiveAbilityMasterVO, code:" + code);
				return null;
			}
			
			return activeAbilityMasterVO;
		}
	}
}
