namespace Jalriren.Battle.Solo
{
    public class SoloBattle : BaseBattle
    {
    }
}
