/*
 * Caches effect prefabs by resource path. Load adds the battle's effect paths as given,
 * LoadOtherEffect adds every game-info effect name under "Effect/", and a repeated path overwrites
 * its entry.
 */
using System.Collections.Generic;
using Jalriren.Core;
using Jalriren.VO;
using UnityEngine;

namespace Jalriren.Effect
{
    public class BattleEffects
    {
        public Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public void Clear()
        {
            prefabs.Clear();
        }

        public void Load(BattleVO a_battleVO)
        {
            a_battleVO.effect_paths.ForEach(LoadPrefab);
        }

        public void LoadOtherEffect()
        {
            foreach (string name in App.core.gameInfoVO.battle_effect_vos.Keys)
            {
                LoadPrefab("Effect/" + name);
            }
        }

        private void LoadPrefab(string a_path)
        {
            // A path with no matching resource is stored as null.
            prefabs[a_path] = Resources.Load<GameObject>(a_path);
        }
    }
}
