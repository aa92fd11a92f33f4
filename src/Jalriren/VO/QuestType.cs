/*
 * Quest kinds as plain int constants from 1 to 10, so they can be compared with int fields without
 * casts.
 */
namespace Jalriren.VO
{
	public static class QuestType
	{
		public const int Target = 1;
		public const int SellItem = 2;
		public const int Defeat = 3;
		public const int Battle = 4;
		public const int BossBattle = 5;
		public const int OrderBattle = 6;
		public const int MasonryBattle = 7;
		public const int MainStoryBattle = 8;
		public const int SoloBattle = 9;
		public const int SoloStoryBattle = 10;
	}
}
