/*
 * Hands out one cached texture per soul code. The first request for a code creates a new 1×1
 * texture named "soul_" plus the code, so code 12 gives "soul_12".
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalriren.Core
{
    public class ItemIconManager
    {
        private Dictionary<int, Texture2D> _soulIcons = new Dictionary<int, Texture2D>();

        public Texture GetSoulIconTextureFromCode(int soulCode)
        {
            Texture2D texture;
            if (!_soulIcons.TryGetValue(soulCode, out texture))
            {
                texture = new Texture2D(1, 1);
                texture.name = "soul_" + soulCode;
                _soulIcons[soulCode] = texture;
            }
            return texture;
        }
    }
}
