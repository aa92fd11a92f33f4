/*
 * Tests item, garden, job image and game-info value objects against small hand-built inputs.
 * ItemVO is checked for type labels, usability flags, its three static comparisons, copyFrom, list
 * and max-icon flags, target titles, doping stat lookup and active ability lookup. Tests that call
 * Game.Start first, because App.core's game info, active abilities or job image masters are read
 * there. The rest use only objects built in the test. GardenVO capacity, JobImageMastersVO paths
 * and lookup, and the GameInfoVO kanji table close the file.
 */
using System;
using System.Collections.Generic;
using Jalriren.Core;
using Jalriren.VO;
using Xunit;

namespace Jalriren.Tests
{
    public class ValueObjectTests
    {
        /// <summary>
        /// Sets only item_type and doping_type, with doping defaulting to 0; every other field
        /// keeps its default.
        /// </summary>
        private static ItemVO Item(int type, int doping = 0)
        {
            return new ItemVO { item_type = type, doping_type = doping };
        }

        [Fact]
        public void ItemTypeLabelAndUsability()
        {
            Assert.Equal("薬品", Item(ItemVO.ITEM_TYPE_HEAL_MP).item_type_label);
            Assert.Equal("秘薬", Item(ItemVO.ITEM_TYPE_DOPING_RANDOM).item_type_label);
            Assert.Equal("スタンプ", Item(ItemVO.ITEM_TYPE_STAMP).item_type_label);
            // The fish bait type has no label of its own and falls to "その他".
            Assert.Equal("その他", Item(ItemVO.ITEM_TYPE_FISHBAIT).item_type_label);

            var doping = Item(ItemVO.ITEM_TYPE_DOPING);
            // Doping items are usable on a unit; heal AP is usable but not on a unit; heal HP is
            // neither.
            Assert.True(doping.usable && doping.usable_to_unit);
            var ap = Item(ItemVO.ITEM_TYPE_HEAL_AP);
            Assert.True(ap.usable);
            Assert.False(ap.usable_to_unit);
            var hp = Item(ItemVO.ITEM_TYPE_HEAL_HP);
            Assert.False(hp.usable || hp.usable_to_unit);
        }

        [Fact]
        public void ComparisonsSortByNameSoAndType()
        {
            var a = new ItemVO { name = "b", so = 3, item_type = 50 };
            var b = new ItemVO { name = "a", so = 1, item_type = 20 };
            var c = new ItemVO { name = null, so = 2, item_type = 90 };
            var list = new List<ItemVO> { a, b, c };
            // A null name sorts first: c (null), then b ("a"), then a ("b").
            list.Sort(ItemVO.name_Ascending);
            Assert.Equal(new[] { c, b, a }, list);
            // so values 1, 2, 3 give b, c, a.
            list.Sort(ItemVO.so_Ascending);
            Assert.Equal(new[] { b, c, a }, list);
            // item_type values 20, 50, 90 give b, a, c.
            list.Sort(ItemVO.item_type_Ascending);
            Assert.Equal(new[] { b, a, c }, list);
            // Equal so values compare as 0, so sorting keeps no fixed order between them.
            Assert.Equal(0, ItemVO.so_Ascending(a, new ItemVO { so = 3 }));
        }

        [Fact]
        public void CopyFromCopiesListedFieldsAndKeepsTheRest()
        {
            var src = new ItemVO { id = 7, name = "秘薬", code = 90, num = 2, total_num = 9, unit_id = 4, so = 5, expectation = 1.5, battle_effect = new BattleEffectVO() };
            var dst = new ItemVO { total_num = 1, so = 8 };
            // Only some fields are copied: id, name, code, num and expectation take the source's
            // values.
            dst.copyFrom(src);
            Assert.Equal((7, "秘薬", 90, 2, 1.5), (dst.id, dst.name, dst.code, dst.num, dst.expectation));
            // battle_effect is shared by reference, not cloned.
            Assert.Same(src.battle_effect, dst.battle_effect);
            // total_num and so keep the destination's 1 and 8, and unit_id ends as -1 rather than
            // the source's 4.
            Assert.Equal((1, -1, 8), (dst.total_num, dst.unit_id, dst.so));
        }

        [Fact]
        public void ExclusionAndMaxIconFollowTabAndGameInfoCodes()
        {
            Game.Start();
            var info = App.core.gameInfoVO;
            // In the ETC tab with code 1, the item is neither left out of the list nor without a
            // max icon.
            var item = new ItemVO { tab_type = ItemVO.TAB_TYPE_ETC, code = 1 };
            Assert.False(item.is_exclusion_from_list || item.is_not_show_max_icon);
            // Setting code to the game info's license_heal_code turns on is_not_show_max_icon.
            item.code = info.license_heal_code;
            Assert.True(item.is_not_show_max_icon);
            var other = new ItemVO { tab_type = 0, code = 1 };
            // A tab_type of 0 sets both flags even with the same code 1.
            Assert.True(other.is_exclusion_from_list && other.is_not_show_max_icon);
        }

        [Fact]
        public void TargetParameterTitleForDopingAndProficiencyItems()
        {
            // Defense attribute 21 gives "防御ー呪"; a resistance type gives an empty title, and so
            // does a random doping item even with a stat type set.
            Assert.Equal("防御ー呪", Item(ItemVO.ITEM_TYPE_DOPING, ItemVO.DOPING_TYPE_DEFENSE_ATTR_21).GetItemTargetParameterTitle());
            Assert.Equal("", Item(ItemVO.ITEM_TYPE_DOPING, ItemVO.DOPING_TYPE_RESISTANCE_ATTR_1).GetItemTargetParameterTitle());
            Assert.Equal("", Item(ItemVO.ITEM_TYPE_DOPING_RANDOM, ItemVO.DOPING_TYPE_HP).GetItemTargetParameterTitle());
            var prof = new ItemVO { item_type = ItemVO.ITEM_TYPE_EXP_PROFICIENT, exp_type = ItemVO.ITEM_EXP_TYPE_OFFENSE, exp_attr = ItemVO.EXP_ATTR_11 };
            // For a proficiency item, an offense exp_type with EXP_ATTR_11 gives "攻撃ー水"; exp_type
            // 0 switches the prefix to "防御".
            Assert.Equal("攻撃ー水", prof.GetItemTargetParameterTitle());
            prof.exp_type = 0;
            Assert.Equal("防御ー水", prof.GetItemTargetParameterTitle());
        }

        [Fact]
        public void DopingItemUnitValueReadsTheUnitsStat()
        {
            var unit = new UnitVO { total_agility = 30, total_offense_attr20 = 12 };
            // Agility reads total_agility (30) and offense attribute 20 reads total_offense_attr20
            // (12); resistance 20 and any random doping item give 0.
            Assert.Equal(30, Item(ItemVO.ITEM_TYPE_DOPING, ItemVO.DOPING_TYPE_AGILITY).GetDopingItemUnitValue(unit));
            Assert.Equal(12, Item(ItemVO.ITEM_TYPE_DOPING, ItemVO.DOPING_TYPE_OFFENSE_ATTR_20).GetDopingItemUnitValue(unit));
            Assert.Equal(0, Item(ItemVO.ITEM_TYPE_DOPING, ItemVO.DOPING_TYPE_RESISTANCE_ATTR_20).GetDopingItemUnitValue(unit));
            Assert.Equal(0, Item(ItemVO.ITEM_TYPE_DOPING_RANDOM, ItemVO.DOPING_TYPE_AGILITY).GetDopingItemUnitValue(unit));
        }

        [Fact]
        public void ActiveAbilityMasterFoundOrNull()
        {
            Game.Start();
            Assert.Equal(2, new ItemVO { active_ability_code = 2 }.GetActiveAbilityMasterVO().code);
            // Code 2 is found in the loaded masters and code 6 is not; calling on a null item also
            // returns null, so the lookup is an extension method.
            Assert.Null(new ItemVO { active_ability_code = 6 }.GetActiveAbilityMasterVO());
            Assert.Null(((ItemVO)null).GetActiveAbilityMasterVO());
        }

        [Fact]
        public void GardenPuttableBelowTheMaximumOnly()
        {
            // Puttable only while the count is below its maximum: 4 < 5 is true and 3 < 3 is
            // false; after the change, 5 < 5 is false and 2 < 3 is true.
            var garden = new GardenVO { max_garden_object_produceable_count = 5, produceable_object_count = 4, max_garden_object_non_produceable_count = 3, non_produceable_object_count = 3 };
            Assert.True(garden.produceable_puttable);
            Assert.False(garden.non_produceable_puttable);
            garden.produceable_object_count = 5;
            garden.non_produceable_object_count = 2;
            Assert.False(garden.produceable_puttable);
            Assert.True(garden.non_produceable_puttable);
        }

        [Fact]
        public void JobImagePathsAndFindByThroughAppCore()
        {
            // Every path is built from the face name as c_<name>_0001 under a folder per image
            // kind; the scene image alone uses the .cpng extension.
            var vo = new JobImageMastersVO("abc");
            Assert.Equal("/assets/char_chip/c_abc_0001.swf", vo.chip_path);
            Assert.Equal("/assets/face/icon/c_abc_0001.png", vo.face_icon_image_path);
            Assert.Equal("/assets/face/cutin/c_abc_0001.png", vo.face_cutin_image_path);
            Assert.Equal("/assets/face/paper/c_abc_0001.png", vo.face_paper_image_path);
            Assert.Equal("/assets/face/summon/c_abc_0001.png", vo.face_summon_image_path);
            Assert.Equal("/assets/face/scene/c_abc_0001.cpng", vo.face_scene_image_path);
            Assert.Equal("/assets/face/head/c_abc_0001.png", vo.face_head_image_path);

            Game.Start();
            var last = App.core.jobImageMasters[App.core.jobImageMasters.Count - 1];
            // FindBy returns the instance held in App.core.jobImageMasters, and null for a name
            // that was not loaded.
            Assert.Same(last, JobImageMastersVO.FindBy(last.face_name));
            Assert.Null(JobImageMastersVO.FindBy("abc"));
        }

        [Fact]
        public void KanjiTextNumeralsZeroToTwenty()
        {
            // The table holds 21 entries for 0 to 20, so index 21 throws.
            Assert.Equal("零", GameInfoVO.kanji_text[0]);
            Assert.Equal("弐拾", GameInfoVO.kanji_text[20]);
            Assert.Throws<IndexOutOfRangeException>(() => GameInfoVO.kanji_text[21]);
        }
    }
}
