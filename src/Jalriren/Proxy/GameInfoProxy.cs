/*
 * Loads the game's master data into App.core and calls onLoaded only after every field is filled.
 */
using Jalriren.Core;
using Jalriren.VO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalriren.Proxy
{
    public class GameInfoProxy : ProxyBase
    {
        public void Load(Action onLoaded)
        {
            Post("/game_info", null, json =>
            {
                App.core.gameInfoVO = To<GameInfoVO>(json["game_info"]);
                // ToDictionary throws on a repeated code, and the handler then stops before
                // onLoaded.
                App.core.gameInfoVO.soulItemMasters = To<List<ItemVO>>(json["soul_item_masters"]).ToDictionary(item => item.code);
                App.core.gameInfoVO.active_abilities = To<List<ActiveAbilityMasterVO>>(json["active_abilities"]).ToDictionary(a => a.code);
                // DateTime.Parse uses the current culture and throws on a string it cannot read.
                App.core.changeBackGroundTime = DateTime.Parse((string)json["game_info"]["change_back_ground_time"]);
                App.core.jobImageMasters = To<List<string>>(json["job_image_masters"]).Select(name => new JobImageMastersVO(name)).ToList();
                App.core.PaymentCampaignVOList = To<List<PaymentCampaignVO>>(json["payment_campaigns"]);
                onLoaded();
            });
        }
    }
}
