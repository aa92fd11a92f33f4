/*
 * Holds only an ability code, as a plain public integer field.
 */
namespace Jalriren.VO
{
	public class ActiveAbilityMasterVO
	{
		public int code;
	}
}
