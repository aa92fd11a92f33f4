// Stand-in for the Unity engine: time, logging, coroutines, scenes, resources, web requests and blank assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Returns the same game clock as time, unlike Unity, which reads a real clock that ignores
        /// timeScale and keeps running within a frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
    }

    public interface ILogger
    {
        void Log(object message);
        void LogWarning(string tag, object message);
        void LogError(string tag, object message);
    }

    public static class Debug
    {
        private class ConsoleLogger : ILogger
        {
            public void Log(object message)
            {
                Console.WriteLine(message);
            }

            public void LogWarning(string tag, object message)
            {
                Console.WriteLine("[warning] " + tag + ": " + message);
            }

            public void LogError(string tag, object message)
            {
                Console.Error.WriteLine("[error] " + tag + ": " + message);
            }
        }

        public static readonly ILogger logger = new ConsoleLogger();

        public static void Log(object message)
        {
            logger.Log(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("[warning] " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("[error] " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("[exception] " + exception);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal Func<bool> _wait;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Ignores width and height, unlike Unity, which creates a texture of that size.
        /// </summary>
        public Texture2D(int width, int height)
        {
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Animator : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField] private float _alpha = 1f;

        public float alpha { get { return _alpha; } set { _alpha = value; } }
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public class Resources
    {
        private static readonly Dictionary<string, Func<GameObject>> _builders = new Dictionary<string, Func<GameObject>>();
        private static readonly Dictionary<string, GameObject> _assets = new Dictionary<string, GameObject>();
        private static GameObject _assetRoot;

        public static void Register(string path, Func<GameObject> build)
        {
            _builders[path] = build;
            _assets.Remove(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            GameObject asset;
            if (!_assets.TryGetValue(path, out asset))
            {
                Func<GameObject> build;
                if (!_builders.TryGetValue(path, out build))
                {
                    return null;
                }
                EngineLoop._building++;
                try
                {
                    asset = build();
                    asset.transform.SetParent(assetRoot, false);
                }
                finally
                {
                    EngineLoop._building--;
                }
                _assets[path] = asset;
            }
            return asset as T ?? asset.GetComponent<T>();
        }

        internal static Transform assetRoot
        {
            get
            {
                if (_assetRoot == null)
                {
                    _assetRoot = new GameObject("Assets");
                    _assetRoot.SetActive(false);
                    Object.DontDestroyOnLoad(_assetRoot);
                }
                return _assetRoot.transform;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public sealed class AssetBundle : Object
    {
        /// <summary>
        /// Never reads the file and always returns a bundle named after the path, unlike Unity,
        /// whose request gives a null bundle when the file can't be loaded.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest { assetBundle = new AssetBundle { name = path } };
        }

        /// <summary>
        /// Always returns a new empty GameObject with that name, unlike Unity, which gives a null
        /// asset when the bundle has no asset of that name.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync(string name)
        {
            var asset = new GameObject(name);
            asset.transform.SetParent(Resources.assetRoot, false);
            return new AssetBundleRequest { asset = asset };
        }

        /// <summary>
        /// Ignores the argument, unlike Unity, where true also destroys every object already loaded
        /// from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            _destroyed = true;
        }
    }

    public sealed class WWWForm
    {
        internal readonly Dictionary<string, string> _fields = new Dictionary<string, string>();

        public void AddField(string fieldName, string value)
        {
            _fields[fieldName] = value;
        }

        public void AddField(string fieldName, int value)
        {
            _fields[fieldName] = value.ToString();
        }
    }

    public class WWW
    {
        private static readonly HttpClient _client = new HttpClient();
        private readonly Task<KeyValuePair<string, string>> _request;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            _request = Task.Run(() => Send(url, form));
        }

        private static async Task<KeyValuePair<string, string>> Send(string url, WWWForm form)
        {
            try
            {
                var response = form == null ? await _client.GetAsync(url) : await _client.PostAsync(url, new FormUrlEncodedContent(form._fields));
                var body = await response.Content.ReadAsStringAsync();
                var error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                return new KeyValuePair<string, string>(body, error);
            }
            catch (Exception e)
            {
                return new KeyValuePair<string, string>("", e.Message);
            }
        }

        public bool isDone { get { return _request.IsCompleted; } }
        public string text { get { return _request.Result.Key; } }
        public string error { get { return _request.Result.Value; } }
        /// <summary>
        /// Returns a blank 2×2 texture whenever there is no error, whatever the body holds, unlike
        /// Unity, which decodes the downloaded image.
        /// </summary>
        public Texture2D texture { get { return error == null ? new Texture2D(2, 2) : null; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public GameObject[] GetRootGameObjects()
        {
            return EngineLoop._objects.Where(go => go.transform.parent == null && !go._dontDestroy).ToArray();
        }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static Scene _active;

        public static void RegisterScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        /// <summary>
        /// Unloads and builds the scene during this call, unlike Unity, which loads the new scene
        /// in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Action build;
            if (!_scenes.TryGetValue(sceneName, out build))
            {
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            }
            EngineLoop.UnloadScene();
            _active = new Scene { name = sceneName };
            EngineLoop.Build(build);
        }

        public static Scene GetActiveScene()
        {
            return _active;
        }
    }
}
