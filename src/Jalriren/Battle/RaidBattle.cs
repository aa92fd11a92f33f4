namespace Jalriren.Battle
{
    public class RaidBattle : BaseBattle
    {
        public bool isBattleRestarted;
        public bool isBattleStarted;
        public int waitingBattleStartCmdTime;

        public void StartBattleJoin()
        {
            isBattleRestarted = true;
        }
    }
}
