// The host's part: the content Unity would read from the scene and prefab files, which are not in this code.
// One reflection helper fills a component's serialized fields with child objects named after them; each
// scene then adds the named children the code looks up with FindDeep and sets its prefabs.
using System;
using System.Linq;
using System.Reflection;
using Jalriren.Core;
using Jalriren.SceneController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    public static partial class SceneContent
    {
        /// <summary>
        /// Makes a new object named name, adds the component and fills its serialized fields. Then,
        /// for each public parameterless method whose name starts with OnClick, including inherited
        /// ones, it adds a child Button of that name wired to call the method by name.
        /// </summary>
        public static GameObject Build(Type type, string name)
        {
            var go = new GameObject(name);
            Fill(go.AddComponent(type), 0);
            foreach (var handler in type.GetMethods().Where(m => m.Name.StartsWith("OnClick") && m.GetParameters().Length == 0))
            {
                Child<Button>(go, handler.Name).onClick.AddPersistentListener(go.GetComponent(type), handler.Name);
            }
            return go;
        }

        public static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            // Every object already has a Transform, so a Transform is fetched rather than added.
            // Any other component is added and filled one level deep.
            var c = typeof(T) == typeof(Transform) || typeof(T) == typeof(RectTransform) ? go.GetComponent<T>() : go.AddComponent<T>();
            Fill(c, 1);
            return c;
        }

        public static GameObject Child(GameObject parent, string name)
        {
            return Child<Transform>(parent, name).gameObject;
        }

        private static void Fill(Component c, int depth)
        {
            // Any Button without a Text, inactive ones included, gets a "Text" child so label
            // lookups can find one. This runs before the depth check, so it applies at every
            // depth.
            if (c is Button && c.GetComponentInChildren<Text>(true) == null)
            {
                Child<Text>(c.gameObject, "Text");
            }
            // Recursion stops past depth 3, so chains of component fields referring to further
            // components end.
            if (depth > 3)
            {
                return;
            }
            // Walks from the concrete type up to, but not including, MonoBehaviour or Component.
            // DeclaredOnly makes each level report only its own fields, so private base fields are
            // reached too.
            for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // A field is filled only when it is public or marked SerializeField, is still
                    // null, has no "Prefab" in its name, is not abstract, and is a GameObject or a
                    // Component type.
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.GetValue(c) != null || f.Name.Contains("Prefab")
                        || f.FieldType.IsAbstract || !(f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)))
                    {
                        continue;
                    }
                    // The child is named after the field minus leading underscores, so
                    // `_fieldNameText` becomes "fieldNameText". FindDeep lookups and the setups
                    // rely on these names.
                    var go = new GameObject(f.Name.TrimStart('_'));
                    go.transform.SetParent(c.transform, false);
                    if (f.FieldType == typeof(GameObject))
                    {
                        f.SetValue(c, go);
                        continue;
                    }
                    // A field that can hold a RectTransform, such as Transform or Component, gets
                    // the child's own transform. Any other type gets a newly added component,
                    // which is filled one level deeper.
                    var value = f.FieldType.IsAssignableFrom(typeof(RectTransform)) ? go.transform : go.AddComponent(f.FieldType);
                    f.SetValue(c, value);
                    Fill(value, depth + 1);
                }
            }
        }

        public static void Scene<T>(string name, Action<T> setup = null) where T : Component
        {
            // The scene is not built now. SceneManager gets a callback that builds the controller
            // object and runs setup on it when the scene named name is needed.
            SceneManager.RegisterScene(name, () =>
            {
                var controller = Build(typeof(T), name).GetComponent<T>();
                if (setup != null)
                {
                    setup(controller);
                }
            });
        }

        public static void Prefab<T>(string path, Action<T> setup = null) where T : Component
        {
            Resources.Register(path, () =>
            {
                // The object is named after the last path segment, so "School/QuestScrollViewItem"
                // gives "QuestScrollViewItem". Setup runs on every object the factory builds.
                var go = Build(typeof(T), path.Split('/').Last());
                if (setup != null)
                {
                    setup(go.GetComponent<T>());
                }
                return go;
            });
        }

        public static void Set(object target, string field, object value)
        {
            // Looks only at the runtime type, so a private field declared in a base class is not
            // found. Those callers use typeof(base) instead, and a missing field makes this throw.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        public static void BuildApp()
        {
            var app = new GameObject("App");
            // App stays inactive while its children are assembled. Awake of the added App
            // component is therefore deferred until activation, when StoryManager and the
            // Background hierarchy already exist.
            app.SetActive(false);
            var story = Child<StoryManager>(app, "StoryManager").gameObject;
            story.AddComponent<CanvasGroup>();
            // These names are found with inactive objects included. The skip button gets a label
            // while the whole story object is later kept hidden.
            story.FindDeep("backgroundPanelGO", true).AddComponent<Image>();
            Child<Text>(story.FindDeep("skipButtonGO", true).AddComponent<Button>().gameObject, "Text").text = "スキップ";
            story.SetActive(false);
            Child(Child(app, "Background"), "SchoolBackground");
            app.AddComponent<App>();
            app.SetActive(true);
        }

        public static void Register()
        {
            Prefab<ConfirmWindow>("Window/ConfirmWindow");
            Prefab<YesNoWindow>("Window/YesNoWindow");
            Prefab<WindowModal>("Window/WindowModal", modal => modal.gameObject.AddComponent<Image>().gameObject.AddComponent<Button>());
            Scene<SchoolSceneController>("School");
            // Runs every private static method whose name starts with Register, such as
            // RegisterChip and RegisterShop. This public Register is not in that set, so it never
            // calls itself.
            foreach (var register in typeof(SceneContent).GetMethods(BindingFlags.Static | BindingFlags.NonPublic).Where(m => m.Name.StartsWith("Register")))
            {
                register.Invoke(null, null);
            }
        }
    }
}
