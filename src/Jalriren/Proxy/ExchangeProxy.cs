/*
 * Lists an NPC's exchange items and performs an exchange, reporting the reward item count from the
 * response. Neither call takes an error callback, so a failure only shows the error dialog.
 */
using Jalriren.VO;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Jalriren.Proxy
{
    public class ExchangeProxy : ProxyBase
    {
        public void Load(int npcCode, Action<List<ExchangeItemVO>> onLoaded)
        {
            var form = new WWWForm();
            form.AddField("npc_code", npcCode);
            Post("/exchange/list", form, json => onLoaded(To<List<ExchangeItemVO>>(json["exchange_items"])));
        }

        public void Exchange(int code, int count, Action<int> onDone)
        {
            var form = new WWWForm();
            form.AddField("code", code);
            form.AddField("count", count);
            Post("/exchange", form, json => onDone((int)json["reward_item_count"]));
        }
    }
}
