/*
 * Tracks how many produceable and non-produceable garden objects are placed against their
 * maximums, and derives whether one more of each kind can be placed.
 */
namespace Jalriren.VO
{
	/**
	 * 庭VO 
	 */
	public class GardenVO
	{
		/** 生産型置物の最大数 */
		public int max_garden_object_produceable_count;
		/** 非生産型置物の最大数 */
		public int max_garden_object_non_produceable_count;
		/** 生産型置物の数 */
		public int produceable_object_count;
		/** 非生産型置物の数 */
		public int non_produceable_object_count;
		
		/**
		 * 生産型置物の配置可能
		 */
		public bool produceable_puttable {
			// Uses a strict less-than. With a maximum of 5 and a count of 5 this is false, and
			// while both are still 0 nothing can be placed.
			get { return produceable_object_count < max_garden_object_produceable_count; }
		}
		
		/**
		 * 非生産型置物の配置可能
		 */
		public bool non_produceable_puttable {
			get { return non_produceable_object_count < max_garden_object_non_produceable_count; }
		}
		
		public GardenVO()
		{
		}
	}
}
