/*
 * Runs a solo battle. It starts the same way as a raid, but does not keep the battle in App.core
 * and creates units as soon as assets load, without setting a waiting mode. AskContinue shows the
 * defeat prompt that offers to revive the party for power.
 */
using System;
using Jalriren.Core;
using Jalriren.Proxy;
using Jalriren.SceneController;
using Jalriren.Scenes.ExpeditionMenu.Battle;
using Jalriren.VO;

namespace Jalriren.Battle.Solo
{
	public class SoloBattle : BaseBattle
	{
		public static void Load()
		{
			// The reply is ignored. The battle object lives on only through the callbacks it hands
			// to the scene loader and proxies.
			App.proxy.battleProxy.Start(BattleVO.BattleType.SOLO, json => new SoloBattle().LoadScene());
		}

		public override void LoadScene()
		{
			base.LoadScene();
			App.sceneLoader.LoadSceneAsync("Battle", OnLoadScene);
		}

		protected override void OnLoadScene(SceneControllerBase a_battleScene)
		{
			base.OnLoadScene(a_battleScene);
			_realtimeBattleProxy = new RealtimeBattleProxy();
			App.proxy.fayeProxy.Connect(this);
			StartToPlayBGM();
			BattleAssets.Instance.Load(CreateUnits);
		}

		protected override void StartSyncAll()
		{
			base.StartSyncAll();
			_realtimeBattleProxy.BattleSyncAllCmd();
		}

		public bool AskContinue()
		{
			// Acts only in SOLO_CONTINUE_WAIT and returns true once the dialog is open, so callers
			// do not open it twice.
			if (_mode != BattleMode.SOLO_CONTINUE_WAIT)
			{
				return false;
			}
			// Refusing, or a failed revive, marks the battle SOLO_CONTINUE_NO, exits and returns
			// to the field.
			Action no = () =>
			{
				_mode = BattleMode.SOLO_CONTINUE_NO;
				ExitProcess();
				BattleSceneController.Leave(ReturnStatus.FIELD);
			};
			// The revive cost from gameInfoVO is put in front of the question, so a cost of 30
			// reads "30神力で…".
			string message = App.core.gameInfoVO.solo_continue_power + "神力で全員を復活させ、戦闘を続けますか？";
			// Continuing first asks the server to revive and switches to SOLO_CONTINUE_YES only on
			// success; failure takes the same path as refusing.
			WindowManager.OpenWithModal(YesNoWindow.Build("敗北", message, () => App.proxy.battleProxy.Revive(() => _mode = BattleMode.SOLO_CONTINUE_YES, no), no, "続ける", "あきらめる"));
			return true;
		}
	}
}
