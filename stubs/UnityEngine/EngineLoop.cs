// Stand-in for the Unity player loop. EngineLoop is the stand-in-only entry the host calls to run frames:
// Awake on first activation, Start before the first Update, Update, coroutines, then end-of-frame destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static int _building;
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();

        public static void RunFrame(float deltaTime = 1f / 30f)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            var behaviours = _objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go._components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => b._awoken && !b._started && b.enabled))
            {
                b._started = true;
                var routine = SendMessage(b, "Start") as IEnumerator;
                if (routine != null)
                {
                    b.StartCoroutine(routine);
                }
            }
            // This loop sends Start and Update but never LateUpdate or FixedUpdate, which Unity
            // calls every frame on enabled behaviours, so code placed in those methods does not
            // run here.
            foreach (var b in behaviours.Where(b => b._started && b.enabled && !b._destroyed && b.gameObject.activeInHierarchy))
            {
                SendMessage(b, "Update");
            }
            foreach (var co in _coroutines.ToArray())
            {
                Step(co);
            }
            _coroutines.RemoveAll(co => co._done);
            var dying = _toDestroy.ToArray();
            _toDestroy.Clear();
            foreach (var obj in dying)
            {
                DestroyNow(obj);
            }
        }

        public static void RunFor(float seconds)
        {
            var start = Time.time;
            var watch = Stopwatch.StartNew();
            while (Time.time < start + seconds)
            {
                RunFrame();
                var ahead = Time.time - start - watch.Elapsed.TotalSeconds;
                if (ahead > 0)
                {
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(ahead));
                }
            }
        }

        public static bool RunUntil(Func<bool> done, float maxSeconds = 10f)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed.TotalSeconds > maxSeconds)
                {
                    return false;
                }
                RunFrame();
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        internal static object SendMessage(Component c, string message)
        {
            MethodInfo method;
            var key = c.GetType().FullName + "." + message;
            if (!_messages.TryGetValue(key, out method))
            {
                for (var t = c.GetType(); method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                }
                _messages[key] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            if (_building > 0 || go._destroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (var b in go._components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b._awoken && !b._destroyed)
                {
                    b._awoken = true;
                    SendMessage(b, "Awake");
                }
            }
            foreach (Transform child in go.transform)
            {
                AwakeTree(child.gameObject);
            }
        }

        internal static void Build(Action build)
        {
            var before = new HashSet<GameObject>(_objects);
            _building++;
            try
            {
                build();
            }
            finally
            {
                _building--;
            }
            foreach (var go in _objects.Where(go => !before.Contains(go) && go.transform.parent == null).ToArray())
            {
                AwakeTree(go);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in _coroutines.Where(co => co._owner == owner))
            {
                co._done = true;
            }
        }

        private static void Step(Coroutine co)
        {
            while (!co._done)
            {
                if (co._owner._destroyed)
                {
                    co._done = true;
                    return;
                }
                if (co._wait != null && !co._wait())
                {
                    return;
                }
                co._wait = null;
                var top = co._stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co._done = true;
                    return;
                }
                if (!moved)
                {
                    co._stack.Pop();
                    co._done = co._stack.Count == 0;
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator)
                {
                    co._stack.Push((IEnumerator)current);
                }
                else if (current is WaitForSeconds)
                {
                    var until = Time.time + ((WaitForSeconds)current)._seconds;
                    co._wait = () => Time.time >= until;
                }
                else if (current is Coroutine)
                {
                    var inner = (Coroutine)current;
                    co._wait = () => inner._done;
                }
                else if (current is WWW)
                {
                    var www = (WWW)current;
                    co._wait = () => www.isDone;
                }
                else
                {
                    var frame = Time.frameCount;
                    co._wait = () => Time.frameCount > frame;
                }
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !_toDestroy.Contains(obj))
            {
                _toDestroy.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed)
            {
                return;
            }
            var go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                // A lone component gets OnDestroy here even if its Awake never ran, unlike Unity,
                // which calls OnDestroy only on objects that were once active; DestroyTree below
                // follows Unity's rule by checking _awoken.
                SendMessage(c, "OnDestroy");
                c._destroyed = true;
                c.gameObject._components.Remove(c);
                return;
            }
            if (go.transform.parent != null)
            {
                go.transform.parent._children.Remove(go.transform);
            }
            DestroyTree(go);
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform)
            {
                DestroyTree(child.gameObject);
            }
            foreach (var c in go._components)
            {
                if (c is MonoBehaviour && ((MonoBehaviour)c)._awoken)
                {
                    SendMessage(c, "OnDestroy");
                }
                c._destroyed = true;
            }
            go._destroyed = true;
            _objects.Remove(go);
        }

        internal static void UnloadScene()
        {
            foreach (var go in _objects.Where(go => go.transform.parent == null && !go._dontDestroy).ToArray())
            {
                DestroyNow(go);
            }
        }
    }

    internal static class Cloner
    {
        public static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            var clone = CloneTree(source, map, pairs);
            foreach (var pair in pairs)
            {
                for (var t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
                        {
                            f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
                        }
                    }
                }
            }
            return clone;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var clone = new GameObject(source.name);
            clone.SetActive(source.activeSelf);
            map[source] = clone;
            foreach (var c in source._components)
            {
                var copy = c is Transform ? clone.transform : clone.AddComponent(c.GetType());
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source.transform)
            {
                CloneTree(child.gameObject, map, pairs).transform.SetParent(clone.transform, false);
            }
            return clone;
        }

        private static object Map(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object && map.TryGetValue((Object)value, out mapped))
            {
                return mapped;
            }
            if (value is Events.UnityEvent)
            {
                return ((Events.UnityEvent)value).CloneMapped(o => (Object)Map(o, map));
            }
            if (value is IList && !(value is string) && value.GetType().GetInterfaces().Any(i => i.IsGenericType))
            {
                var list = (IList)value;
                var copy = value is Array ? Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
                for (var i = 0; i < list.Count; i++)
                {
                    if (copy is Array)
                    {
                        copy[i] = Map(list[i], map);
                    }
                    else
                    {
                        copy.Add(Map(list[i], map));
                    }
                }
                return copy;
            }
            // Any other value is returned unchanged, including a plain serializable class instance
            // or a dictionary in a public field, so the source and the clone share it; Unity's
            // Instantiate gives the clone its own copy of serializable class fields and leaves
            // fields of types it cannot serialize at the clone's own initial values.
            return value;
        }
    }
}
