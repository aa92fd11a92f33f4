/*
 * Plain shared state that proxies overwrite from server responses, such as game info, the player,
 * units and the current battle; the rest of the app reads it through App.core.
 */
using Jalriren.Battle;
using Jalriren.VO;
using System;
using System.Collections.Generic;

namespace Jalriren.Core
{
    public class AppCore
    {
        public GameInfoVO gameInfoVO;
        public PlayerVO playerVO;
        public List<UnitVO> unitVOs;
        public List<JobImageMastersVO> jobImageMasters;
        public List<PaymentCampaignVO> PaymentCampaignVOList;
        public DateTime changeBackGroundTime;
        public BattleVO currentBattleVO;
        public RaidBattle currentRaidBattle;
    }
}
