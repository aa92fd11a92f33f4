/*
 * Runs one battle scene as a state machine. OnEnterFrame is called once per frame; it switches on
 * _mode and returns STAY, HOME or FIELD to its caller. Server messages arrive through the public
 * handlers, and _realtimeBattleProxy sends commands out. Each handler looks up the unit in
 * _battleUnitManager by unit_type (1 for players, 2 for enemies) and battle_index, then calls
 * SyncUnit on it. Handlers set flags such as _syncAllReceived, _battleFinished, _won and
 * _battleProxyFinish, and the frame loop reads them to move between states. OnLoadScene must run
 * before CreateUnits and OnEnterFrame, because it fills both manager fields.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Jalriren.Battle.BattleInfo;
using Jalriren.Battle.Unit;
using Jalriren.Battle.UI;
using Jalriren.Battle.Solo;
using Jalriren.Core;
using Jalriren.Effect;
using Jalriren.Proxy;
using Jalriren.SceneController;
using Jalriren.Scenes.ExpeditionMenu.Battle;
using Jalriren.Sound;
using Jalriren.UI.Battle;
using Jalriren.UI.Com;
using Jalriren.Util;
using Jalriren.VO;
using LitJson;
using Scenes.ExpeditionMenu.Battle;
using UnityEngine;

namespace Jalriren.Battle
{
	public abstract class BaseBattle
	{
		/// <summary>
		/// The loading states do nothing in OnEnterFrame. LoadScene, OnLoadScene and CreateUnits
		/// move the mode forward; OnEnterFrame takes over from CREATE_UNIT_WAIT.
		/// </summary>
		protected enum BattleMode
		{
			NONE,
			LOAD_SCENE_WAIT,
			LOAD_ASSET_BUNDLE_WAIT,
			WAIT_BATTLE_START,
			CREATE_UNIT_WAIT,
			SYNC_ALL_WAIT,
			BATTLE_LOOP,
			WON_UNIT_START_WAIT,
			WON_UNIT_WAIT,
			WON_LOOP,
			LOST_UNIT_WAIT,
			LOST,
			LOST_LOOP,
			LOT_RESULT_WAIT,
			LOT,
			LOT_LOOP,
			FINISH,
			FINISH_LOOP,
			LOAD_RESULT,
			LOAD_RESULT_WAIT,
			RESULT,
			RESULT_LOOP,
			RESULT_FINISH,
			RESULT_FINISH_WAIT,
			EXIT,
			FADE_OUT,
			GOTO_HOME,
			GOTO_HOME_LOOP,
			JOIN_FAILD,
			JOIN_FAILD_WAIT,
			ERROR,
			ERROR_WAIT,
			API_WAIT,
			SOLO_CONTINUE_WAIT,
			SOLO_CONTINUE_YES,
			SOLO_CONTINUE_NO
		}

		public enum ReturnStatus
		{
			STAY,
			HOME,
			FIELD
		}

		/// <summary>
		/// OnEnterFrame compares this and the next constant with differences of Utils.GetTimer().
		/// This wait is used for the first player-id poll, and the next one for every later poll.
		/// </summary>
		public const int BATTLE_PLAYERS_POLLING_FIRST_TIME = 2000;

		public const int BATTLE_PLAYERS_POLLING_TIME = 10000;

		public const int COMMAND_TIME = 100000;

		public const int NO_ROT_RES_TIME = 600000;

		/// <summary>
		/// Player-id polling in BATTLE_LOOP runs only while the battle has fewer parties than this.
		/// </summary>
		private const int MAX_PARTY_NUM = 10;

		/// <summary>
		/// These are compared with BattleResultVO.battle_result in BattleResult and
		/// BattleProxyFinishCallback.
		/// </summary>
		public const int RESULT_PLAYER_WON = 1;

		public const int RESULT_PLAYER_LOST = 2;

		public const int RESULT_PLAYER_ERROR = -1;

		public static bool isEnableSwapUnit;

		/// <summary>
		/// True from construction, from InitStateFlag and from SetAutoTarget. SyncAll or
		/// NextAutoTarget clears it once the server answers.
		/// </summary>
		public bool setAutoTargetReq
		{
			get
			{
				return this._setAutoTargetReq;
			}
		}

		/// <summary>
		/// Only the fellow list is created here. The two manager fields stay null until
		/// OnLoadScene, so handlers that use them must not run before the scene loads.
		/// </summary>
		public BaseBattle()
		{
			this._uiBattleFellowList = new UiBattleFellowList();
		}

		/// <summary>
		/// Called from CreateUnits, so every battle starts with fresh retry counters and flags.
		/// _mode, _battleProxyFinish, _resultNone and _reload are not reset here.
		/// </summary>
		private void InitStateFlag()
		{
			this._syncAllRetryFrameNum = 0;
			this._syncAllRetry = 0;
			this._setAutoTargetReq = true;
			this._syncAllReceived = false;
			this._startCmdSent = false;
			this._won = false;
			this._battleFinished = false;
		}

		/// <summary>
		/// Clears units, UI and effects and fades all sound effects over 1 second. GOTO_HOME_LOOP
		/// calls it on every frame it is reached, so it must be safe to call more than once.
		/// </summary>
		public virtual void ExitProcess()
		{
			this._battleUnitManager.ClearUnit();
			this._battleUIManager.Clear();
			this.effects.Clear();
			SoundManager.Instance.sePlayer.FadeOutAll(1f);
		}

		/// <summary>
		/// A buff for a unit that is not found is ignored. Otherwise the unit gets the buff notice
		/// first and then its state is synced with the actor data. The log text uses the end label
		/// when a_info.start is false and the start label when it is true.
		/// </summary>
		public void BuffNotify(Buff a_info)
		{
			BattleInfo.Unit buffUnit = a_info.actor;
			BattleUnitBase buffBattleUnit = this._battleUnitManager.GetBattleUnit(buffUnit.unit_type, buffUnit.battle_index);
			if (buffBattleUnit != null)
			{
				buffBattleUnit.BuffNotify(a_info);
				buffBattleUnit.SyncUnit(buffUnit, false);
				string ls_name = buffBattleUnit.unitVOBase.name;
				string ls_start = (!a_info.start) ? "終了" : "開始";
				Debug.logger.Log("BUFF: " + ls_name + "が" + ActiveAbilityDef.ability_kind_label(a_info.ability_kind) + ls_start);
			}
		}

		/// <summary>
		/// Null entries are skipped. The local player's entry also sets which enemy target button
		/// is selected. After the loop, the whole list updates the battle VO and the fellow list.
		/// Setting _syncAllReceived is what lets SYNC_ALL_WAIT move on.
		/// </summary>
		public void SyncAll(List<PlayerDetail> a_info)
		{
			foreach (PlayerDetail li in a_info)
			{
				if (li == null)
				{
					continue;
				}
				if (li.units != null)
				{
					this.SyncAllUnits(li.units);
				}
				if (li.player_id == App.core.playerVO.id)
				{
					this.SetTargetButtonSelect(li.target_index);
				}
			}
			App.core.currentBattleVO.FromBattleServerSyncAll(a_info);
			this._battleUnitManager.SetPositionUnitPlayer();
			this._uiBattleFellowList.SyncAll(a_info);
			this._setAutoTargetReq = false;
			this._syncAllReceived = true;
			this._battleUnitManager.InitPositionUnitEnemy();
		}

		/// <summary>
		/// Player units are synced with true and enemies with false. Units that are missing, and
		/// unit types other than 1 and 2, are skipped without a log.
		/// </summary>
		private void SyncAllUnits(List<BattleInfo.Unit> a_units)
		{
			foreach (BattleInfo.Unit updatedInfo in a_units)
			{
				int updatedUnitType = updatedInfo.unit_type;
				int updatedBattleIndex = updatedInfo.battle_index;
				if (updatedUnitType == 1)
				{
					PlayerBattleUnit updatedPlayerBattleUnit = this._battleUnitManager.GetUnitPlayer(updatedBattleIndex);
					if (updatedPlayerBattleUnit != null)
					{
						updatedPlayerBattleUnit.SyncUnit(updatedInfo, true);
					}
				}
				if (updatedUnitType == 2)
				{
					EnemyBattleUnit updatedEnemyBattleUnit = this._battleUnitManager.GetUnitEnemy(updatedBattleIndex);
					if (updatedEnemyBattleUnit != null)
					{
						updatedEnemyBattleUnit.SyncUnit(updatedInfo, false);
					}
				}
			}

			// The boss is the first enemy entry whose pos is not -1. For example, if the entries
			// are an enemy with index 3 at pos -1 and an enemy with index 5 at pos 0, index 5
			// becomes the boss.
			if (a_units.Count != 0)
			{
				BattleInfo.Unit info = a_units.FirstOrDefault((BattleInfo.Unit u) => u.pos != -1 && u.unit_type == 2);
				if (info != null)
				{
					this._battleUnitManager.SetBossUnit(info.battle_index);
					this._battleUIManager.SyncBoss();
				}
			}
		}

		/// <summary>
		/// Unlike SyncAllUnits, this syncs either kind of unit with true. A missing unit, or a type
		/// other than 1 or 2, is logged as an error and changes nothing.
		/// </summary>
		public void SyncUnit(BattleInfo.Unit a_info)
		{
			BattleUnitBase lo_battleUnit = null;
			int ln_unitType = a_info.unit_type;
			int ln_battleIndex = a_info.battle_index;
			if (ln_unitType == 1)
			{
				lo_battleUnit = this._battleUnitManager.GetUnitPlayer(ln_battleIndex);
			}
			else if (ln_unitType == 2)
			{
				lo_battleUnit = this._battleUnitManager.GetUnitEnemy(ln_battleIndex);
			}
			if (lo_battleUnit == null)
			{
				Utils.LogError("[BaseBattle::Syncunit] battleUnit == null, unit_type:" + ln_unitType + " battle_index:" + ln_battleIndex, false);
				return;
			}
			lo_battleUnit.SyncUnit(a_info, true);
			this._battleUnitManager.InitPositionUnitEnemy();
		}

		/// <summary>
		/// Only type-2 entries are accepted. Anything else reaches the null branch and is logged.
		/// </summary>
		public void PopEnemy(BattleInfo.Unit a_info)
		{
			BattleUnitBase lo_enemyBattleUnit = null;
			if (a_info.unit_type == 2)
			{
				lo_enemyBattleUnit = this._battleUnitManager.GetUnitEnemy(a_info.battle_index);
			}
			if (lo_enemyBattleUnit == null)
			{
				Utils.LogError("[BaseBattle::Pop Enemy]", false);
				return;
			}
			lo_enemyBattleUnit.SyncUnit(a_info, false);
			this._battleUnitManager.InitPositionUnitEnemy();
		}

		/// <summary>
		/// Each enemy is synced first. An enemy whose real_hp is exactly 0 is then hidden instead
		/// of removed, and enemy positions are laid out again once after all entries.
		/// </summary>
		public void MutateEnemy(List<BattleInfo.Unit> units)
		{
			foreach (BattleInfo.Unit unit in units)
			{
				EnemyBattleUnit lo_enemyBattleUnit = null;
				if (unit.unit_type == 2)
				{
					lo_enemyBattleUnit = this._battleUnitManager.GetUnitEnemy(unit.battle_index);
				}
				// A non-enemy entry, or an enemy that is not found, is skipped.
				if (!lo_enemyBattleUnit)
				{
					continue;
				}
				lo_enemyBattleUnit.SyncUnit(unit, false);
				if (unit.real_hp == 0)
				{
					lo_enemyBattleUnit.HideForMutate();
				}
			}
			this._battleUnitManager.InitPositionUnitEnemy();
			// As in SyncAllUnits, the first positioned enemy is made the boss; if there is none,
			// the current boss is left unchanged.
			BattleInfo.Unit info = units.FirstOrDefault((BattleInfo.Unit u) => u.pos != -1 && u.unit_type == 2);
			if (info != null)
			{
				this._battleUnitManager.SetBossUnit(info.battle_index);
				this._battleUIManager.SyncBoss();
			}
		}

		/// <summary>
		/// A rejected command is only logged at INFO level; no state is rolled back.
		/// </summary>
		public void CommandFailed(FailedInfo info)
		{
			Utils.Log(string.Format("failed: {0} ,cmd: {1}, msg: {2}", new object[]
			{
				info.actor.battle_index,
				info.rejected_cmd,
				info.message
			}), Utils.LogLevel.INFO, false);
		}

		/// <summary>
		/// The request flag is raised before the command is sent. It stays true until the server
		/// answers through NextAutoTarget or SyncAll.
		/// </summary>
		public void SetAutoTarget(EnemyUnitVO a_enemyUnitVO)
		{
			this._setAutoTargetReq = true;
			this._realtimeBattleProxy.BattleSetAutoTargetCmd(a_enemyUnitVO);
		}

		public void NextAutoTarget(NextAutoTargetInfo a_info)
		{
			this._setAutoTargetReq = false;
			this.SetTargetButtonSelect(a_info.target_index);
		}

		/// <summary>
		/// First every enemy's button is deselected, and disabled when the enemy is dead. Then only
		/// target_index is selected. If no enemy has that index, no button ends up selected.
		/// </summary>
		private void SetTargetButtonSelect(int target_index)
		{
			foreach (EnemyBattleUnit enemyBattleUnit in this._battleUnitManager.enemyBattleUnitList)
			{
				if (enemyBattleUnit.enemyUnitVO.alive)
				{
					enemyBattleUnit.SetTargetButtonDisable(false);
				}
				else
				{
					enemyBattleUnit.SetTargetButtonDisable(true);
				}
				enemyBattleUnit.SetTargetButtonSelect(false);
			}
			EnemyBattleUnit lo_enemyBattleUnit = this._battleUnitManager.GetUnitEnemy(target_index);
			if (lo_enemyBattleUnit != null)
			{
				lo_enemyBattleUnit.SetTargetButtonSelect(true);
			}
		}

		public void TargetButtonUpdate()
		{
			foreach (EnemyBattleUnit enemyBattleUnit in this._battleUnitManager.enemyBattleUnitList)
			{
				enemyBattleUnit.TargetButtonUpdate();
			}
		}

		/// <summary>
		/// A stance notice for an enemy that is not found is dropped without a log.
		/// </summary>
		public void StancePrepare(StancePrepareInfo a_info)
		{
			EnemyBattleUnit lo_enemy = this._battleUnitManager.GetUnitEnemy(a_info.battle_index);
			if (lo_enemy == null)
			{
				return;
			}
			lo_enemy.StancePrepare(a_info);
		}

		/// <summary>
		/// Both managers must exist; before OnLoadScene the call returns silently. Targets are
		/// synced and buff-checked before the actor is synced and plays its action. Item changes
		/// are applied only when the actor is the local player's own unit.
		/// </summary>
		public virtual void Action(ActionInfo a_info, bool a_after_battle_recover)
		{
			BattleInfo.Unit la_unit = a_info.actor;
			if (this._battleUIManager == null || this._battleUnitManager == null)
			{
				return;
			}
			if (la_unit == null)
			{
				Debug.logger.LogError("Error", "BaseBattle.Action actor == null");
				return;
			}
			BattleUnitBase la_battleUnit = this._battleUnitManager.GetBattleUnit(la_unit.unit_type, la_unit.battle_index);
			if (la_battleUnit == null)
			{
				Debug.logger.LogWarning("Warning", "BaseBattle.Action la_battleUnit == null, unit_type:" + la_unit.unit_type + "battle_index:" + la_unit.battle_index);
				return;
			}
			if (la_battleUnit is OwnBattleUnit && a_info.items != null)
			{
				this.UpdateItems(a_info.items);
			}
			foreach (BattleInfo.Unit la_target_unit in a_info.targets)
			{
				BattleUnitBase la_target_battle_unit = this._battleUnitManager.GetBattleUnit(la_target_unit.unit_type, la_target_unit.battle_index);
				if (la_target_battle_unit == null)
				{
				}
				else
				{
					la_target_battle_unit.SyncUnit(la_target_unit, false);
					la_target_battle_unit.BuffCheck();
					// A player target at 0 HP or below is only logged; no death handling happens
					// here.
					if (la_target_unit.unit_type == 1 && la_target_unit.real_hp <= 0)
					{
						Debug.logger.LogWarning("Warning", "[BaseBattle.Action] " + la_target_battle_unit.unitVOBase.name + " is dead");
					}
				}
			}
			la_battleUnit.SyncUnit(la_unit, false);
			la_battleUnit.Action(a_info, a_after_battle_recover);
			if (la_battleUnit is OwnBattleUnit)
			{
				this._battleUIManager.Action(((OwnBattleUnit)la_battleUnit).unitVO);
			}
		}

		/// <summary>
		/// Items are matched by code, and unknown codes are skipped. The stored remaining time is
		/// the server value plus 1000: a left_msec of 2500 is stored as 3500. A missing unit_id is
		/// stored as -1.
		/// </summary>
		private void UpdateItems(List<Item> a_items)
		{
			foreach (Item li in a_items)
			{
				ItemVO lo_Item = App.proxy.battleProxy.GetItemVOfromCode(li.code);
				if (lo_Item == null)
				{
					continue;
				}
				lo_Item.left_msec = li.left_msec + 1000;
				lo_Item.num = li.num;
				if (li.unit_id.HasValue)
				{
					lo_Item.unit_id = li.unit_id.Value;
				}
				else
				{
					lo_Item.unit_id = -1;
				}
			}
		}

		public void SyncItem(SyncItemInfo a_info)
		{
			this.UpdateItems(a_info.items);
		}

		/// <summary>
		/// Called every frame in SYNC_ALL_WAIT for RAID battles. Every 150 frames the retry count
		/// goes up. At frames 150, 300 and 450 the sync request is sent again. At frame 600 the
		/// count reaches 4 and the mode becomes JOIN_FAILD.
		/// </summary>
		private void RetrySyncAll()
		{
			this._syncAllRetryFrameNum++;
			if (this._syncAllRetryFrameNum >= 150)
			{
				this._syncAllRetryFrameNum = 0;
				this._syncAllRetry++;
				if (this._syncAllRetry >= 4)
				{
					this._mode = BaseBattle.BattleMode.JOIN_FAILD;
				}
				else
				{
					this._realtimeBattleProxy.BattleSyncAllCmd();
				}
			}
		}

		public virtual void LoadScene()
		{
			this._mode = BaseBattle.BattleMode.LOAD_SCENE_WAIT;
		}

		/// <summary>
		/// Skips the win and loss effects and goes straight to result loading on the next frame.
		/// </summary>
		public void StartLoadResult()
		{
			this._mode = BaseBattle.BattleMode.LOAD_RESULT;
		}

		/// <summary>
		/// Only results with a_fromFaye set are used. Any battle_result other than
		/// RESULT_PLAYER_WON, including RESULT_PLAYER_ERROR, takes the loss path.
		/// </summary>
		public virtual void BattleResult(BattleResultVO a_info, bool a_fromFaye)
		{
			if (a_fromFaye)
			{
				App.core.currentBattleVO.battleResultVO = a_info;
				if (a_info.battle_result == RESULT_PLAYER_WON)
				{
					this._won = true;
					this._mode = BaseBattle.BattleMode.WON_UNIT_START_WAIT;
				}
				else
				{
					this._won = false;
					this._mode = BaseBattle.BattleMode.LOST_UNIT_WAIT;
				}
			}
		}

		/// <summary>
		/// The proxy answers through BattleProxyUpdateOtherUnitsCallback.
		/// </summary>
		public void Join(PlayerDetail a_info)
		{
			App.proxy.battleProxy.UpdateOtherUnits(this.BattleProxyUpdateOtherUnitsCallback, a_info);
		}

		/// <summary>
		/// The battle VO is updated even when the unit manager is missing. Units are created and
		/// placed only when the manager exists.
		/// </summary>
		public void BattleProxyUpdateOtherUnitsCallback(PlayerDetail a_info)
		{
			App.core.currentBattleVO.FromBattleServerPlayer(a_info);
			if (this._battleUnitManager == null)
			{
				Debug.logger.Log("**********************************\n_battleUnitManager == NULL!!\n**********************************");
				return;
			}
			this._battleUnitManager.CreatePlayerUnits();
			this._battleUnitManager.SetPositionUnitPlayer();
		}

		/// <summary>
		/// All players are written to the VO before units are placed, so placement sees the full
		/// set. Only then are each player's units synced.
		/// </summary>
		public void ChangeMode(List<PlayerDetail> players)
		{
			foreach (PlayerDetail li in players)
			{
				App.core.currentBattleVO.FromBattleServerPlayer(li);
			}
			BattlePartyVO.DisableActionInquiry();
			this._battleUnitManager.SetPositionUnitPlayer();
			foreach (PlayerDetail li2 in players)
			{
				foreach (BattleInfo.Unit li3 in li2.units)
				{
					PlayerBattleUnit lo_battleUnit = this._battleUnitManager.GetUnitPlayer(li3.battle_index);
					if (lo_battleUnit != null)
					{
						lo_battleUnit.SyncUnit(li3, true);
					}
				}
			}
		}

		public void HpHot(HotDotInfo a_info)
		{
			this._battleUnitManager.HpHot(a_info);
		}

		public void MpHot(HotDotInfo a_info)
		{
			this._battleUnitManager.MpHot(a_info);
		}

		public void HpBurst(HpBurstInfo a_info)
		{
			this._battleUnitManager.HpBurst(a_info);
		}

		public void Dot(HotDotInfo a_info)
		{
			this._battleUnitManager.Dot(a_info);
		}

		private void FadeOutBGM()
		{
			SoundManager.Instance.bgmPlayer.FadeOut(App.core.currentBattleVO.bgm_path, 2f);
		}

		private void MusicResultWin()
		{
			SoundManager.Instance.PlayBGM("result_win");
		}

		protected void StartToPlayBGM()
		{
			SoundManager.Instance.PlayBGM(App.core.currentBattleVO.bgm_path);
		}

		/// <summary>
		/// Earlier enter-complete handlers are cleared first, so only background disabling runs
		/// when the scene finishes entering. Both managers are found by GameObject name, and those
		/// objects must exist in the scene.
		/// </summary>
		protected virtual void OnLoadScene(SceneControllerBase battleScene)
		{
			battleScene.ClearEventOnEnterComplete();
			battleScene.onEnterComplete += App.sceneLoader.DisableAllBackground;
			this._battleUnitManager = battleScene.gameObject.FindDeep("BattleUnitManager", false).GetComponent<BattleUnitManager>();
			this._battleUIManager = battleScene.gameObject.FindDeep("BattleUIManager", false).GetComponent<BattleUIManager>();
			this._mode = BaseBattle.BattleMode.LOAD_ASSET_BUNDLE_WAIT;
		}

		/// <summary>
		/// Resets the per-battle flags before building units, UI and effects. OnEnterFrame then
		/// waits in CREATE_UNIT_WAIT until the manager reports the units are created.
		/// </summary>
		public void CreateUnits()
		{
			this.InitStateFlag();
			this._battleUnitManager.CreateUnit();
			this._battleUIManager.Initialize(BattleAssets.Instance.GetBattleFieldName());
			this.effects.Load(App.core.currentBattleVO);
			this.effects.LoadOtherEffect();
			this._mode = BaseBattle.BattleMode.CREATE_UNIT_WAIT;
			Debug.logger.Log("mode = CREATE_UNIT_WAIT");
		}

		/// <summary>
		/// Clearing _syncAllReceived means SYNC_ALL_WAIT waits for a SyncAll that arrives after the
		/// units exist; one received earlier is not counted.
		/// </summary>
		protected virtual void StartSyncAll()
		{
			this._syncAllReceived = false;
			this._battleUIManager.HideLoading();
		}

		public BaseBattle.ReturnStatus OnEnterFrame()
		{
			switch (this._mode)
			{
			case BaseBattle.BattleMode.LOAD_SCENE_WAIT:
				break;
			case BaseBattle.BattleMode.LOAD_ASSET_BUNDLE_WAIT:
				break;
			case BaseBattle.BattleMode.WAIT_BATTLE_START:
				// The owner, or a restarted battle, proceeds at once. A joiner proceeds once the
				// battle has started. Otherwise the join fails after more than 30000 timer units
				// since the start command wait began.
				if (App.core.currentBattleVO.owner_id == App.core.playerVO.id || App.core.currentRaidBattle.isBattleRestarted)
				{
					this._mode = BaseBattle.BattleMode.CREATE_UNIT_WAIT;
				}
				else if (App.core.currentRaidBattle.isBattleStarted)
				{
					App.core.currentRaidBattle.StartBattleJoin();
					this._mode = BaseBattle.BattleMode.CREATE_UNIT_WAIT;
				}
				else if (Utils.GetTimer() - App.core.currentRaidBattle.waitingBattleStartCmdTime > 30000)
				{
					this._mode = BaseBattle.BattleMode.JOIN_FAILD;
				}
				break;
			case BaseBattle.BattleMode.CREATE_UNIT_WAIT:
				if (this._battleUnitManager.IsCreatedUnit())
				{
					this.StartSyncAll();
					this._mode = BaseBattle.BattleMode.SYNC_ALL_WAIT;
				}
				break;
			case BaseBattle.BattleMode.SYNC_ALL_WAIT:
				// A battle that finishes before the full sync arrives goes straight to result
				// loading.
				if (this._battleFinished)
				{
					this._mode = BaseBattle.BattleMode.LOAD_RESULT;
				}
				else
				{
					if (App.core.currentBattleVO.battleType == BattleVO.BattleType.RAID)
					{
						this.RetrySyncAll();
					}
					// The RAID retry above runs before this check in the same frame.
					if (this._syncAllReceived)
					{
						// Only the owner sends the start command, and _startCmdSent makes sure it is
						// sent once per battle (InitStateFlag resets it).
						if (App.core.currentBattleVO.owner_id == App.core.playerVO.id && !this._startCmdSent)
						{
							this._realtimeBattleProxy.BattleStartCmd();
							this._startCmdSent = true;
						}
						this._mode = BaseBattle.BattleMode.BATTLE_LOOP;
					}
				}
				break;
			case BaseBattle.BattleMode.BATTLE_LOOP:
				if (this._battleFinished)
				{
					this._mode = BaseBattle.BattleMode.LOAD_RESULT;
				}
				else if (this.NoResponse())
				{
					this._mode = BaseBattle.BattleMode.ERROR_WAIT;
				}
				else
				{
					this.BattleLoop();
					// The poll timer starts at 0. For example, if GetTimer returns 2500 on the
					// first check, the ids are requested and the timer becomes 2500; the next
					// request comes once GetTimer passes 12500.
					if (App.core.currentBattleVO.NumPartys() < MAX_PARTY_NUM)
					{
						int ln_time = Utils.GetTimer();
						int ln_sleep = (!this.battle_players_polling_first_time) ? BATTLE_PLAYERS_POLLING_TIME : BATTLE_PLAYERS_POLLING_FIRST_TIME;
						if (ln_time - this.battle_players_polling_timer > ln_sleep)
						{
							this.battle_players_polling_first_time = false;
							this.battle_players_polling_timer = ln_time;
							this._realtimeBattleProxy.BattlePlayerIdsCmd();
						}
					}
				}
				break;
			case BaseBattle.BattleMode.WON_UNIT_START_WAIT:
				// Units keep animating until every one reports finished; only then does each
				// player unit play its win.
				this.BattleLoop();
				if (this._battleUnitManager.AllUnitFinish())
				{
					this._battleUnitManager.playerBattleUnitList.ForEach(delegate(PlayerBattleUnit player)
					{
						player.Won();
					});
					this._mode = BaseBattle.BattleMode.WON_UNIT_WAIT;
				}
				break;
			case BaseBattle.BattleMode.WON_UNIT_WAIT:
				this.BattleLoop();
				if (this._battleUnitManager.AllUnitFinish())
				{
					if (App.core.currentBattleVO.battleType == BattleVO.BattleType.SOLO)
					{
						this._battleUIManager.wonEffectPrefab.GetComponent<SEContainer>().PlaySE();
					}
					else
					{
						SoundManager.Instance.PlayBGM("result_win");
					}
					// WON_LOOP only keeps the units animating; the effect's completion callback
					// moves the mode to FINISH.
					EffectManager.PlayEffect(this._battleUIManager.wonEffectPrefab, delegate
					{
						this._mode = BaseBattle.BattleMode.FINISH;
					}, true);
					this._battleUIManager.loading.Show();
					this._mode = BaseBattle.BattleMode.WON_LOOP;
				}
				break;
			case BaseBattle.BattleMode.WON_LOOP:
				this.BattleLoop();
				break;
			case BaseBattle.BattleMode.LOST_UNIT_WAIT:
				this.BattleLoop();
				if (this._battleUnitManager.AllUnitFinish())
				{
					this._mode = BaseBattle.BattleMode.LOST;
				}
				break;
			case BaseBattle.BattleMode.LOST:
			{
				// A lost flag is saved before the loss effect plays, and the effect's completion
				// callback moves on to result loading.
				SaveData data = SavableSingleton<SaveData>.Instance;
				data.loseFlg = true;
				data.Save();
				EffectManager.PlayEffect(this._battleUIManager.lostEffectPrefab, delegate
				{
					this._mode = BaseBattle.BattleMode.LOAD_RESULT;
				}, true);
				this._mode = BaseBattle.BattleMode.LOST_LOOP;
				break;
			}
			case BaseBattle.BattleMode.LOST_LOOP:
				this.BattleLoop();
				break;
			case BaseBattle.BattleMode.FINISH:
				this.BattleLoop();
				this._mode = BaseBattle.BattleMode.FINISH_LOOP;
				break;
			case BaseBattle.BattleMode.FINISH_LOOP:
				this.BattleLoop();
				// Waits for BattleFinished before loading results.
				if (this._battleFinished)
				{
					this._mode = BaseBattle.BattleMode.LOAD_RESULT;
				}
				break;
			case BaseBattle.BattleMode.LOAD_RESULT:
				this.BattleLoop();
				this._mode = BaseBattle.BattleMode.LOAD_RESULT_WAIT;
				// The finish flag is cleared before the RAID finish request so that only this
				// request's callback can set it. For battle types other than RAID and SOLO,
				// LOAD_RESULT_WAIT only ticks the units.
				this._battleProxyFinish = false;
				if (App.core.currentBattleVO.battleType == BattleVO.BattleType.RAID)
				{
					App.proxy.battleProxy.Finish(this.BattleProxyFinishCallback);
				}
				this.FadeOutBGM();
				break;
			case BaseBattle.BattleMode.LOAD_RESULT_WAIT:
				this.BattleLoop();
				if (App.core.currentBattleVO.battleType == BattleVO.BattleType.RAID && this._battleProxyFinish)
				{
					UiComBlankModal.Hide();
					// If no result was stored, the battle exits to the field. A win, or a loss
					// without _reload, clears the scene and returns HOME right away.
					if (this._resultNone)
					{
						this._mode = BaseBattle.BattleMode.EXIT;
					}
					else
					{
						if (this._won)
						{
							this.ExitProcess();
							return BaseBattle.ReturnStatus.HOME;
						}
						if (this._reload)
						{
							this._mode = BaseBattle.BattleMode.GOTO_HOME;
						}
						else
						{
							this.ExitProcess();
							return BaseBattle.ReturnStatus.HOME;
						}
					}
				}
				else if (App.core.currentBattleVO.battleType == BattleVO.BattleType.SOLO)
				{
					if (this._won)
					{
						this.ExitProcess();
					}
					else
					{
						this._mode = BaseBattle.BattleMode.SOLO_CONTINUE_WAIT;
					}
					return BaseBattle.ReturnStatus.FIELD;
				}
				break;
			// Idles until something sets _mode to SOLO_CONTINUE_YES or SOLO_CONTINUE_NO.
			case BaseBattle.BattleMode.SOLO_CONTINUE_WAIT:
				break;
			case BaseBattle.BattleMode.SOLO_CONTINUE_YES:
				SoundManager.Instance.bgmPlayer.StopAll();
				this.StartToPlayBGM();
				// Without this clear, BATTLE_LOOP would jump straight back to LOAD_RESULT on the
				// next frame.
				this._battleFinished = false;
				UiComBlankModal.Hide();
				this._mode = BaseBattle.BattleMode.BATTLE_LOOP;
				break;
			case BaseBattle.BattleMode.SOLO_CONTINUE_NO:
				break;
			case BaseBattle.BattleMode.GOTO_HOME:
				this.FadeOutBGM();
				this._mode = BaseBattle.BattleMode.GOTO_HOME_LOOP;
				break;
			case BaseBattle.BattleMode.GOTO_HOME_LOOP:
				this.BattleLoop();
				this.ExitProcess();
				// ExitProcess runs on every frame spent in this state. The caller is expected to
				// leave the battle once it receives HOME.
				return BaseBattle.ReturnStatus.HOME;
			case BaseBattle.BattleMode.RESULT:
				this._mode = BaseBattle.BattleMode.FADE_OUT;
				break;
			case BaseBattle.BattleMode.RESULT_LOOP:
				this.BattleLoop();
				break;
			case BaseBattle.BattleMode.RESULT_FINISH_WAIT:
				this._battleUIManager.loading.Show();
				this._mode = BaseBattle.BattleMode.RESULT_FINISH;
				break;
			case BaseBattle.BattleMode.RESULT_FINISH:
				// The server's result picks the route: home through the BGM fade-out, or out to
				// the field.
				if (App.core.currentBattleVO.battleResultVO.goto_home)
				{
					this._mode = BaseBattle.BattleMode.GOTO_HOME;
				}
				else
				{
					this._mode = BaseBattle.BattleMode.EXIT;
				}
				break;
			case BaseBattle.BattleMode.EXIT:
				Debug.logger.LogWarning("Warning", "mode == BattleMode.EXIT");
				this.ExitProcess();
				// FIELD is returned one frame later from FADE_OUT, which also sets the mode to
				// NONE so it is returned only once.
				this._mode = BaseBattle.BattleMode.FADE_OUT;
				break;
			case BaseBattle.BattleMode.FADE_OUT:
				this._mode = BaseBattle.BattleMode.NONE;
				return BaseBattle.ReturnStatus.FIELD;
			case BaseBattle.BattleMode.JOIN_FAILD:
			{
				// The mode is switched to the wait state first so the disconnect window opens only
				// once. Closing the window returns to the title screen.
				this._mode = BaseBattle.BattleMode.JOIN_FAILD_WAIT;
				string title = "サーバと切断";
				string desc = "サーバとの接続が切れました。 \nタイトル画面に戻ります。";
				ConfirmWindow window = ConfirmWindow.Build(title, desc, delegate
				{
					App.proxy.fayeProxy.ReturnToTitle();
				}, "閉じる");
				WindowManager.OpenWithModal(window, true);
				break;
			}
			case BaseBattle.BattleMode.JOIN_FAILD_WAIT:
				break;
			case BaseBattle.BattleMode.ERROR:
				this._mode = BaseBattle.BattleMode.ERROR_WAIT;
				break;
			case BaseBattle.BattleMode.ERROR_WAIT:
				break;
			case BaseBattle.BattleMode.API_WAIT:
				break;
			}
			return BaseBattle.ReturnStatus.STAY;
		}

		protected virtual bool NoResponse()
		{
			return false;
		}

		public void ModePsoss(int a_body_info_mode)
		{
		}

		/// <summary>
		/// Ticks every player unit, then every enemy unit, once. Most post-battle states call it so
		/// animations keep running.
		/// </summary>
		private void BattleLoop()
		{
			foreach (PlayerBattleUnit playerBattleUnit in this._battleUnitManager.playerBattleUnitList)
			{
				playerBattleUnit.onEnterFrame();
			}
			foreach (EnemyBattleUnit enemyBattleUnit in this._battleUnitManager.enemyBattleUnitList)
			{
				enemyBattleUnit.onEnterFrame();
			}
		}

		/// <summary>
		/// The finish flag is set before the result is checked, so LOAD_RESULT_WAIT goes on in
		/// every case. A result code other than won or lost is logged and leaves _won as it was.
		/// </summary>
		public void BattleProxyFinishCallback()
		{
			this._battleProxyFinish = true;
			BattleResultVO la_info = App.core.currentBattleVO.battleResultVO;
			if (la_info == null)
			{
				Debug.logger.LogWarning("Warning", "結果がない");
				this._resultNone = true;
			}
			else
			{
				this._resultNone = false;
				if (la_info.battle_result == RESULT_PLAYER_WON)
				{
					this._won = true;
				}
				else if (la_info.battle_result == RESULT_PLAYER_LOST)
				{
					this._won = false;
				}
				else
				{
					Utils.LogError("[BaseBattle.BattleProxyFinishCallback] unknown battle_result", false);
				}
			}
		}

		/// <summary>
		/// SYNC_ALL_WAIT, BATTLE_LOOP and FINISH_LOOP read this flag.
		/// </summary>
		public void BattleFinished()
		{
			this._battleFinished = true;
		}

		public void LotCommand(JsonData a_info)
		{
		}

		public void SyncPlayers(PlayerDetail a_info)
		{
			this.Join(a_info);
		}

		/// <summary>
		/// Only ids without a unit yet are requested. For input [5, 7] with player 5 present, [7]
		/// is sent. Because the check is on the input list, input [5] with 5 present still sends an
		/// empty list.
		/// </summary>
		public void PlayerIds(List<int> playerIds)
		{
			List<int> ungenreratedPlayerIds = (from playerId in playerIds
			where !this._battleUnitManager.HasPlayer(playerId)
			select playerId).ToList<int>();
			if (playerIds.Count != 0)
			{
				this._realtimeBattleProxy.BattleSyncPlayerCmd(ungenreratedPlayerIds);
			}
		}

		/// <summary>
		/// Only one pair of callbacks is kept, so a second call before the response replaces the
		/// first pair.
		/// </summary>
		public void SortieCmd(Action accpetCallback, Action rejectCallback)
		{
			this._sortieCmdAcceptCallback = accpetCallback;
			this._sortieCmdRjectCallback = rejectCallback;
			this._realtimeBattleProxy.BattleSortieCmd();
		}

		/// <summary>
		/// Exactly one callback runs, chosen by accept, and then both are cleared, so a repeated
		/// response does nothing.
		/// </summary>
		public void SortieCmdResponse(bool accept)
		{
			if (accept)
			{
				if (this._sortieCmdAcceptCallback != null)
				{
					this._sortieCmdAcceptCallback();
				}
			}
			else if (this._sortieCmdRjectCallback != null)
			{
				this._sortieCmdRjectCallback();
			}
			this._sortieCmdAcceptCallback = null;
			this._sortieCmdRjectCallback = null;
		}

		public void WaitCmd(Action accpetCallback, Action<JsonData> rejectCallback)
		{
			this._waitCmdAcceptCallback = accpetCallback;
			this._waitCmdRjectCallback = rejectCallback;
			this._realtimeBattleProxy.BattleWaitCmd();
		}

		/// <summary>
		/// The reject callback gets the server body, which may be null. Both callbacks are then
		/// cleared, as in SortieCmdResponse.
		/// </summary>
		public void WaitCmdResponse(bool accept, JsonData a_body = null)
		{
			if (accept)
			{
				if (this._waitCmdAcceptCallback != null)
				{
					this._waitCmdAcceptCallback();
				}
			}
			else if (this._waitCmdRjectCallback != null)
			{
				this._waitCmdRjectCallback(a_body);
			}
			this._waitCmdAcceptCallback = null;
			this._waitCmdRjectCallback = null;
		}

		public void SetAICmd(bool isSet)
		{
			this._realtimeBattleProxy.SetAICmd(isSet);
		}

		public void ChangeUnitNotify(int a_slotNo, int a_battle_index, int b_slotNo, int b_battle_index)
		{
			Debug.logger.LogWarning("BaseBattle", string.Concat(new object[]
			{
				"ChangeUnitNotify called a_slotNo:",
				a_slotNo,
				" a_battle_index:",
				a_battle_index,
				" b_slotNo:",
				b_slotNo,
				" b_battle_index:",
				b_battle_index
			}));
			this._battleUIManager.ChangeUnitNotify(a_slotNo, a_battle_index, b_slotNo, b_battle_index);
		}

		public void FailedChangeUnitNotify()
		{
			Debug.logger.LogError("BaseBattle", "FailedChangeUnitNotify called");
		}

		/// <summary>
		/// Each unit goes through SyncUnit, which logs missing units and re-lays the enemies.
		/// Players are placed again after all the units are synced.
		/// </summary>
		public void KnockBack(PlayerDetail player_info)
		{
			App.core.currentBattleVO.FromBattleServerPlayer(player_info);
			if (player_info.units.Count != 0)
			{
				foreach (BattleInfo.Unit unit in player_info.units)
				{
					this.SyncUnit(unit);
				}
			}
			this._battleUnitManager.SetPositionUnitPlayer();
		}

		public void MessageNotify(MessageNotify msg)
		{
			this._battleUIManager.MessageNotify(msg);
		}

		/// <summary>
		/// SmokeText is looked up on the UI manager's own GameObject. If it is not there, the
		/// message is dropped.
		/// </summary>
		public void ShowSmokeMsg(string msg)
		{
			SmokeText smokeText = this._battleUIManager.GetComponent<SmokeText>();
			if (smokeText != null)
			{
				smokeText.Show(msg, null, true);
			}
		}

		/// <summary>
		/// Chooses the shorter first polling wait. It is cleared after the first player-id request.
		/// </summary>
		private bool battle_players_polling_first_time = true;

		/// <summary>
		/// The timer value at the last player-id request. It starts at 0, so the first poll depends
		/// only on the current GetTimer value.
		/// </summary>
		private int battle_players_polling_timer;

		public BattleEffects effects = new BattleEffects();

		protected BattleUnitManager _battleUnitManager;

		protected BattleUIManager _battleUIManager;

		private UiBattleFellowList _uiBattleFellowList;

		protected BuffIconAsset _buffIconAsset;

		private bool _setAutoTargetReq = true;

		private bool _startCmdSent;

		/// <summary>
		/// Set by SyncAll and cleared by StartSyncAll. SYNC_ALL_WAIT leaves only when it is true.
		/// </summary>
		private bool _syncAllReceived;

		/// <summary>
		/// The number of sync resends. RetrySyncAll fails the join when it reaches 4.
		/// </summary>
		private int _syncAllRetry;

		/// <summary>
		/// Frames since the last resend. It wraps to 0 every 150 frames.
		/// </summary>
		private int _syncAllRetryFrameNum;

		protected bool _battleFinished;

		/// <summary>
		/// Set by BattleResult and BattleProxyFinishCallback. LOAD_RESULT_WAIT reads it to choose
		/// between exiting and offering a solo continue.
		/// </summary>
		private bool _won;

		/// <summary>
		/// Set only by BattleProxyFinishCallback. LOAD_RESULT_WAIT waits on it for RAID battles.
		/// </summary>
		private bool _battleProxyFinish;

		/// <summary>
		/// True when the finish callback found no stored result. The battle then exits to the
		/// field.
		/// </summary>
		private bool _resultNone;

		private bool _reload;

		protected BaseBattle.BattleMode _mode;

		protected IRealtimeBattleProxy _realtimeBattleProxy;

		/// <summary>
		/// Each pair of callbacks is stored by SortieCmd or WaitCmd and cleared after its response.
		/// </summary>
		private Action _sortieCmdAcceptCallback;

		private Action _sortieCmdRjectCallback;

		private Action _waitCmdAcceptCallback;

		private Action<JsonData> _waitCmdRjectCallback;
	}
}
