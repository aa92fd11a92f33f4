/*
 * Maps ability kind codes 1 to 10 to display labels. Any other code, including 0 or a negative
 * number, gets a generic fallback label instead of throwing.
 */
using System.Collections.Generic;

namespace Jalriren.VO
{
	public static class ActiveAbilityDef
	{
		private static readonly Dictionary<int, string> KIND_LABELS = new Dictionary<int, string>
		{
			{ 1, "攻撃力上昇" },
			{ 2, "防御力上昇" },
			{ 3, "魔力上昇" },
			{ 4, "素早さ上昇" },
			{ 5, "攻撃力低下" },
			{ 6, "防御力低下" },
			{ 7, "毒" },
			{ 8, "麻痺" },
			{ 9, "睡眠" },
			{ 10, "沈黙" }
		};

		public static string ability_kind_label(int a_kind)
		{
			string label;
			return KIND_LABELS.TryGetValue(a_kind, out label) ? label : "効果";
		}
	}
}
