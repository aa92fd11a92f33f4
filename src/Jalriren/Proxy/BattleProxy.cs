/*
 * Server calls for a battle's life cycle. Each success handler writes into App.core's current
 * battle or player before invoking the caller's callback, so callbacks see the updated state.
 */
using System;
using System.Collections.Generic;
using Jalriren.Battle.BattleInfo;
using Jalriren.Core;
using Jalriren.VO;
using LitJson;
using UnityEngine;

namespace Jalriren.Proxy
{
    public class BattleProxy : ProxyBase
    {
        public ItemVO GetItemVOfromCode(int a_code)
        {
            // Returns null when no item has the code, and needs a current battle.
            return App.core.currentBattleVO.item_vos.Find(i => i.code == a_code);
        }

        public void Start(BattleVO.BattleType a_type, Action<JsonData> a_callback)
        {
            WWWForm form = new WWWForm();
            form.AddField("type", a_type.ToString());
            Post("/battle/start", form, json =>
            {
                App.core.currentBattleVO = To<BattleVO>(json["battle"]);
                // The type is taken from the request argument rather than from the response.
                App.core.currentBattleVO.battleType = a_type;
                a_callback(json["battle"]);
            });
        }

        public void Finish(Action a_callback)
        {
            Post("/battle/finish", null, json =>
            {
                App.core.currentBattleVO.battleResultVO = To<BattleResultVO>(json["battle_result"]);
                a_callback();
            });
        }

        public void UpdateOtherUnits(Action<PlayerDetail> a_callback, PlayerDetail a_info)
        {
            WWWForm form = new WWWForm();
            form.AddField("player_id", a_info.player_id);
            Post("/battle/other_units", form, json =>
            {
                App.core.currentBattleVO.FromBattleServerPlayer(a_info);
                // A party with this player_id must exist after the merge above; its unit list is
                // replaced, not merged.
                App.core.currentBattleVO.partys.Find(p => p.player_id == a_info.player_id).unit_vos = To<List<UnitVO>>(json["unit_vos"]);
                a_callback(a_info);
            });
        }

        public void Revive(Action a_callback, Action a_onError)
        {
            Post("/battle/revive", null, json =>
            {
                App.core.playerVO = To<PlayerVO>(json["player"]);
                // On failure, a_onError runs once the error dialog is closed.
                a_callback();
            }, a_onError);
        }
    }
}
