using UnityEngine;

namespace Jalriren.VO
{
	/**
	 * 庭の置物VO 
	 */
	public class GardenObjectVO
	{
		/** 置物ID */
		public int id;
		/** 置物名 */
		public string name;
		/** アイテムコード */
		public int item_code;
		/** 衝突判定 */
		public int collision;
		/** アイコンパス */
		public string icon_path;
		/** イメージパス */
		public string image_path;
		/** 置物で可能なアクション */
		public int action_for_garden_object;
		/** 配置座標Ｘ */
		public int pos_x;
		/** 配置座標Ｙ */
		public int pos_y;
		/** 反転 */
		public bool reverse;
		/** 生産可能否 */
		public bool produceable;
		/** 生産中 */
		public bool active;
		/** 残り秒数 */
		public int left_sec;
		/** そだつスピード */
		public int produce_min;
		/** 子供の数 */
		public int stack_count;
		/** 子供がつめる数 */
		public int max_stack;
		
		/// <summary>
		/// Fields are assigned after construction, so until then every number is 0, every flag
		/// false and both strings null.
		/// </summary>
		public GardenObjectVO()
		{
		}
	}
}
