/*
 * Holds the effect assets for the current battle in one shared instance. Load requests every path
 * in the current battle's effect_paths, stores the result in assets and then calls a_onLoaded.
 * Until that callback runs, assets is null.
 */
using System;
using System.Collections.Generic;
using Jalriren.Core;
using Jalriren.Core.AssetBundle;

namespace Jalriren.Scenes.ExpeditionMenu.Battle
{
    public class BattleAssets
    {
        public static readonly BattleAssets Instance = new BattleAssets();

        public Dictionary<string, UnityEngine.Object> assets;

        public string GetBattleFieldName()
        {
            return App.core.currentBattleVO.field_name;
        }

        public void Load(Action a_onLoaded)
        {
            AssetBundleManager.Instance.LoadAssetsAsync(App.core.currentBattleVO.effect_paths.ToArray(), a =>
            {
                assets = a;
                a_onLoaded();
            }, false);
        }
    }
}
