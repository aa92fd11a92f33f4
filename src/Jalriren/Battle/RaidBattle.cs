/*
 * Runs a raid battle. Load asks the battle proxy to start a RAID battle and, once it answers,
 * stores the new battle in App.core and loads the Battle scene. After the scene loads, the
 * realtime proxy and the push connection are set up and music starts. Only after the battle assets
 * finish loading are the units created and the mode switched to waiting for the start command.
 */
using Jalriren.Core;
using Jalriren.Proxy;
using Jalriren.SceneController;
using Jalriren.Scenes.ExpeditionMenu.Battle;
using Jalriren.Util;
using Jalriren.VO;

namespace Jalriren.Battle
{
	public class RaidBattle : BaseBattle
	{
		public bool isBattleRestarted;
		public bool isBattleStarted;
		public int waitingBattleStartCmdTime;

		public static void Load()
		{
			App.proxy.battleProxy.Start(BattleVO.BattleType.RAID, json =>
			{
				// Kept in App.core.currentRaidBattle with the started flag read from the reply's
				// "started" entry.
				App.core.currentRaidBattle = new RaidBattle { isBattleStarted = (bool)json["started"] };
				App.core.currentRaidBattle.LoadScene();
			});
		}

		public void StartBattleJoin()
		{
			// Only sets the flag; no other shown code here reads it.
			isBattleRestarted = true;
		}

		public override void LoadScene()
		{
			base.LoadScene();
			App.sceneLoader.LoadSceneAsync("Battle", OnLoadScene);
		}

		protected override void OnLoadScene(SceneControllerBase a_battleScene)
		{
			base.OnLoadScene(a_battleScene);
			// The realtime proxy is created here, and StartSyncAll uses it. A sync before the
			// scene has loaded would find it unset.
			_realtimeBattleProxy = new RealtimeBattleProxy();
			App.proxy.fayeProxy.Connect(this);
			StartToPlayBGM();
			BattleAssets.Instance.Load(() =>
			{
				CreateUnits();
				// The timer value marks when waiting for the start command began.
				waitingBattleStartCmdTime = Utils.GetTimer();
				_mode = BattleMode.WAIT_BATTLE_START;
			});
		}

		protected override void StartSyncAll()
		{
			base.StartSyncAll();
			// Runs the base sync first, then asks the server to sync everything.
			_realtimeBattleProxy.BattleSyncAllCmd();
		}
	}
}
