/*
 * Carries one garden production result: kind selects item, money or soul, num holds the amount,
 * and itemVO holds the item.
 */
namespace Jalriren.VO
{
	public class GardenProductionResultVO
	{
		public static int KIND_ITEM   = 1;
		public static int KIND_MONEY  = 2;
		public static int KIND_SOUL   = 3;
		
		public int kind;
		public int num;
		public ItemVO   itemVO;
		
		public GardenProductionResultVO() {
		}
	}
}
