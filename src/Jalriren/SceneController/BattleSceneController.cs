/*
 * Runs the live battle each frame, handles its buttons, and leaves the scene when the battle
 * reports a status other than STAY. The battle is read from the faye proxy on every access, so
 * nothing runs until a battle exists. Leave always disconnects before it loads the next scene: the
 * school scene for HOME, and the solo region list for any other status.
 */
using Jalriren.Battle;
using Jalriren.Battle.Solo;
using Jalriren.Core;

namespace Jalriren.SceneController
{
    public class BattleSceneController : SceneControllerBase
    {
        private bool _auto;

        private BaseBattle battle
        {
            get { return App.proxy.fayeProxy.battle; }
        }

        protected override void Update()
        {
            if (battle == null)
            {
                return;
            }
            BaseBattle.ReturnStatus status = battle.OnEnterFrame();
            battle.TargetButtonUpdate();
            SoloBattle solo = battle as SoloBattle;
            // A solo battle gets a chance to continue. The scene leaves only when AskContinue
            // returns false or when the battle is not solo.
            if (status != BaseBattle.ReturnStatus.STAY && (solo == null || !solo.AskContinue()))
            {
                Leave(status);
            }
        }

        public static void Leave(BaseBattle.ReturnStatus a_status)
        {
            App.proxy.fayeProxy.Disconnect();
            if (a_status == BaseBattle.ReturnStatus.HOME)
            {
                SchoolSceneController.Load();
            }
            else
            {
                SoloBattleRegionListScene.Load(false, null);
            }
        }

        public void OnClickSortieButton()
        {
            battle.SortieCmd(() => battle.ShowSmokeMsg("出撃しました"), () => battle.ShowSmokeMsg("出撃できません"));
        }

        public void OnClickWaitButton()
        {
            battle.WaitCmd(() => battle.ShowSmokeMsg("待機します"), body => battle.ShowSmokeMsg((string)body["message"]));
        }

        public void OnClickAutoButton()
        {
            // _auto starts false, so the first click turns AI on and shows the ON message.
            _auto = !_auto;
            battle.SetAICmd(_auto);
            battle.ShowSmokeMsg(_auto ? "オート戦闘 ON" : "オート戦闘 OFF");
        }
    }
}
