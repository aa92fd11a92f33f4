namespace Jalriren.VO
{
    public class QuestResultVO
    {
    }
}
