/*
 * Loads assets from bundle files one after another in a coroutine and caches each asset by bundle
 * name for the life of the app. Each bundle name serves both as the file path and as the name of
 * the asset read from that file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Jalriren.Core.AssetBundle
{
    public class AssetBundleManager : MonoBehaviour
    {
        private static AssetBundleManager _instance;

        /// <summary>
        /// This cache outlives each call, so a name loaded once is served from here without
        /// reopening its file.
        /// </summary>
        private readonly Dictionary<string, UnityEngine.Object> _loaded = new Dictionary<string, UnityEngine.Object>();

        public static AssetBundleManager Instance
        {
            get
            {
                // The instance is created on first access on a new object kept across scene loads,
                // so its coroutines keep running through scene changes.
                if (_instance == null)
                {
                    var go = new GameObject("AssetBundleManager");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<AssetBundleManager>();
                }
                return _instance;
            }
        }

        public void LoadAssetsAsync(string[] bundleNames, Action<Dictionary<string, UnityEngine.Object>> onLoaded, bool unloadAfterLoad)
        {
            StartCoroutine(Load(bundleNames, onLoaded, unloadAfterLoad));
        }

        private IEnumerator Load(string[] bundleNames, Action<Dictionary<string, UnityEngine.Object>> onLoaded, bool unloadAfterLoad)
        {
            var assets = new Dictionary<string, UnityEngine.Object>();
            foreach (var bundleName in bundleNames)
            {
                UnityEngine.Object asset;
                if (!_loaded.TryGetValue(bundleName, out asset))
                {
                    var bundleRequest = UnityEngine.AssetBundle.LoadFromFileAsync(bundleName);
                    yield return bundleRequest;
                    var assetRequest = bundleRequest.assetBundle.LoadAssetAsync(bundleName);
                    yield return assetRequest;
                    // Unload(false) below releases the bundle but keeps this asset, so the cached
                    // reference stays usable.
                    asset = _loaded[bundleName] = assetRequest.asset;
                    if (unloadAfterLoad)
                    {
                        bundleRequest.assetBundle.Unload(false);
                    }
                }
                // The result holds one entry per distinct name. A repeated name hits the cache, so
                // [a, a] gives one file read and one entry.
                assets[bundleName] = asset;
            }
            onLoaded(assets);
        }
    }
}
