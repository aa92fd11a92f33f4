/*
 * A persistent root object that builds the shared services in Awake, then loads game info followed
 * by player data in Start. It sets isReady only when both loads succeed. Other classes start
 * coroutines on App.Instance and read App.core and App.proxy, so this object must exist before
 * they run.
 */
using MetapsPlugin;
using UnityEngine;
using WebViewPlugin;

namespace Jalriren.Core
{
    public class App : MonoBehaviour
    {
        public static App Instance;
        public static AppCore core;
        public static ProxyManager proxy;
        public static SceneLoader sceneLoader;
        public static WebViewManager webView;
        public static bool isReady;

        public Metaps metaps;
        public ItemIconManager itemIconManager;

        void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            core = new AppCore();
            proxy = new ProxyManager();
            sceneLoader = SceneLoader.Instance;
            webView = new WebViewManager();
            metaps = new Metaps();
            itemIconManager = new ItemIconManager();
            SoundManager.Instance = new SoundManager();
            new GameObject("WindowManager", typeof(WindowManager)).transform.SetParent(transform, false);
        }

        void Start()
        {
            // If either request fails, ProxyBase shows an error dialog and isReady stays false.
            proxy.gameInfoProxy.Load(() => proxy.playerProxy.Load(() => isReady = true));
        }
    }
}
