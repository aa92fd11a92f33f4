using System;
using Jalriren.Battle.BattleInfo;
using Jalriren.Core;
using Jalriren.VO;

namespace Jalriren.Proxy
{
    public class BattleProxy
    {
        public ItemVO GetItemVOfromCode(int a_code)
        {
            return App.core.currentBattleVO.item_vos.Find(i => i.code == a_code);
        }

        public void Finish(Action a_callback)
        {
            a_callback();
        }

        public void UpdateOtherUnits(Action<PlayerDetail> a_callback, PlayerDetail a_info)
        {
            a_callback(a_info);
        }
    }
}
