namespace Jalriren.VO
{
    public class ActiveAbilityMasterVO
    {
    }
}
