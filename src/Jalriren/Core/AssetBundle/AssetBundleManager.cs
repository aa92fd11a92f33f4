using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Jalriren.Core.AssetBundle
{
    public class AssetBundleManager : MonoBehaviour
    {
        private static AssetBundleManager _instance;

        private readonly Dictionary<string, UnityEngine.Object> _loaded = new Dictionary<string, UnityEngine.Object>();

        public static AssetBundleManager Instance
        {
            get
            {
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
            StartCoroutine(Load(bundleNames, onLoaded));
        }

        private IEnumerator Load(string[] bundleNames, Action<Dictionary<string, UnityEngine.Object>> onLoaded)
        {
            yield return null;
            var assets = new Dictionary<string, UnityEngine.Object>();
            foreach (var bundleName in bundleNames)
            {
                UnityEngine.Object asset;
                if (!_loaded.TryGetValue(bundleName, out asset) || asset == null)
                {
                    var go = new GameObject(bundleName);
                    go.SetActive(false);
                    go.transform.SetParent(transform, false);
                    asset = _loaded[bundleName] = go;
                }
                assets[bundleName] = asset;
            }
            onLoaded(assets);
        }
    }
}
