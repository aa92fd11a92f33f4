/*
 * Looks up a soul's name; an unknown code throws KeyNotFoundException.
 */
using Jalriren.Core;

namespace Jalriren.Proxy
{
    public class InventoryProxy
    {
        public string GetSoulName(int soulCode)
        {
            return App.core.gameInfoVO.soulItemMasters[soulCode].name;
        }
    }
}
