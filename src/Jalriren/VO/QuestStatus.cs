/*
 * Quest status codes; Complete makes the list show the reward receive button.
 */
namespace Jalriren.VO
{
	public static class QuestStatus
	{
		public const int NotYet = 0;
		public const int Accepted = 1;
		public const int Complete = 2;
	}
}
