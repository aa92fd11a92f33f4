/*
 * Loads the player and unit list into App.core, or refreshes only the player on Polling. Each
 * callback runs after the state is stored, and never on failure.
 */
using Jalriren.Core;
using Jalriren.VO;
using System;
using System.Collections.Generic;

namespace Jalriren.Proxy
{
    public class PlayerProxy : ProxyBase
    {
        public void Load(Action onLoaded)
        {
            Post("/player", null, json =>
            {
                App.core.playerVO = To<PlayerVO>(json["player"]);
                App.core.unitVOs = To<List<UnitVO>>(json["units"]);
                onLoaded();
            });
        }

        public void Polling(Action onDone, bool flag)
        {
            Post("/player/polling", null, json =>
            {
                App.core.playerVO = To<PlayerVO>(json["player"]);
                onDone();
            });
        }
    }
}
