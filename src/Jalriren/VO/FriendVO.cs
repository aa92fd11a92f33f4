/*
 * Declares a value class with no fields or behaviour of its own.
 */
namespace Jalriren.VO
{
	public class FriendVO
	{
	}
}
