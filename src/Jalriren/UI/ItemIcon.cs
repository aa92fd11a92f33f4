/*
 * Records an icon's path and rarity, and gives the first RawImage in its children, inactive ones
 * included, a new 1×1 texture; the path itself is only stored. Equipment icons use the same
 * method.
 */
using Jalriren.VO;
using UnityEngine;
using UnityEngine.UI;

namespace Jalriren.UI
{
    public class ItemIcon : MonoBehaviour
    {
        public string iconPath;
        public int rarity;

        public void SetItemIcon(ItemVO item)
        {
            SetItemIcon(item.icon_path, item.rarity);
        }

        public void SetItemIcon(string iconPath, int rarity)
        {
            this.iconPath = iconPath;
            this.rarity = rarity;
            var image = GetComponentInChildren<RawImage>(true);
            if (image != null)
            {
                image.texture = new Texture2D(1, 1);
            }
        }

        public void SetEquipmentIcon(string iconPath, int rarity)
        {
            SetItemIcon(iconPath, rarity);
        }
    }
}
