// The host's part: what the Unity player does around the game code. It starts the stand-in game server,
// registers the content of the scenes and prefabs, creates the App object and runs frames.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Jalriren.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Host
    {
        /// <summary>
        /// Kept static so Program can stop the server on quit or when input ends.
        /// </summary>
        public static GameServer.Server server;

        public static void Start(string dataPath)
        {
            var api = new Uri(ServerConfig.Instance.apiHost);
            server = GameServer.Server.Start(dataPath, api.GetLeftPart(UriPartial.Authority) + "/");
            // Scenes and prefabs are registered before App is built, so they exist when App
            // starts. Start then steps frames until App.isReady is true, and throws if RunUntil
            // gives up.
            SceneContent.Register();
            SceneContent.BuildApp();
            if (!EngineLoop.RunUntil(() => App.isReady))
            {
                throw new InvalidOperationException("the game did not start: no answer from " + ServerConfig.Instance.apiHost);
            }
        }

        public static string DefaultDataPath()
        {
            return Path.Combine(AppContext.BaseDirectory, "data.json");
        }

        /// <summary>
        /// First tries a type named NAME plus "SceneController", then one named exactly NAME, both
        /// in App's assembly. So "Quest" finds QuestSceneController, and "RaidBattle" finds
        /// RaidBattle and its static Load.
        /// </summary>
        public static void Open(string name)
        {
            var type = typeof(App).Assembly.GetTypes().FirstOrDefault(t => t.Name == name + "SceneController")
                ?? typeof(App).Assembly.GetTypes().FirstOrDefault(t => t.Name == name);
            // Only a public static Load whose parameters are all optional qualifies, and a
            // parameterless Load counts as all-optional. It is called with the default values.
            // Otherwise the scene is loaded by name. Either way 0.2 seconds of frames then run.
            var load = type == null ? null : type.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => m.Name == "Load" && m.GetParameters().All(p => p.IsOptional));
            if (load != null)
            {
                load.Invoke(null, load.GetParameters().Select(p => p.DefaultValue).ToArray());
            }
            else
            {
                SceneLoader.Instance.LoadSceneAsync(name, null);
            }
            EngineLoop.RunFor(0.2f);
        }

        public static Button FindButton(string name)
        {
            // The search scope is narrowed to what the user could touch. If any window is open, it
            // is the last window plus the last modal. Otherwise it is the story overlay when
            // active, and otherwise the scene roots.
            var windows = WindowManager.instance.GetComponentsInChildren<WindowBase>();
            var scope = windows.Length > 0 ? new[] { windows.Last().gameObject, WindowManager.instance.GetComponentsInChildren<WindowModal>().Last().gameObject }
                : StoryManager.Instance.gameObject.activeSelf ? new[] { StoryManager.Instance.gameObject }
                : UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects();
            // The last interactable button wins when its object name equals name or any Text under
            // it shows name.
            var button = scope.SelectMany(go => go.GetComponentsInChildren<Button>())
                .LastOrDefault(b => (b.name == name || b.GetComponentsInChildren<Text>().Any(t => t.text == name)) && b.interactable);
            // If no button matched, a Text showing name is taken and the search climbs its
            // parents. The first ancestor with any buttons returns its first interactable one,
            // which may be null.
            var label = scope.SelectMany(go => go.GetComponentsInChildren<Text>()).LastOrDefault(t => t.text == name);
            for (var row = label == null ? null : label.transform; button == null && row != null; row = row.parent)
            {
                var rowButtons = row.GetComponentsInChildren<Button>();
                if (rowButtons.Length > 0)
                {
                    return rowButtons.FirstOrDefault(b => b.interactable);
                }
            }
            return button;
        }

        public static bool Click(string name)
        {
            var button = FindButton(name);
            if (button == null)
            {
                return false;
            }
            // Invokes the listeners directly, without simulating input, then runs 0.2 seconds of
            // frames so the result can show.
            button.onClick.Invoke();
            EngineLoop.RunFor(0.2f);
            return true;
        }

        public static string Show()
        {
            // Dumps the active scene, the story overlay and the window layer in that order, as one
            // indented tree.
            var text = new StringWriter();
            foreach (var root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
            {
                Print(root, 0, text);
            }
            Print(StoryManager.Instance.gameObject, 0, text);
            Print(WindowManager.instance.gameObject, 0, text);
            return text.ToString();
        }

        private static void Print(GameObject go, int depth, TextWriter text)
        {
            // Skips an inactive object together with its whole subtree. Each line is two spaces
            // per depth plus the name, the quoted text if any, and the button state, for example `
            // decideButton [button: off]`.
            if (!go.activeSelf)
            {
                return;
            }
            var line = new string(' ', depth * 2) + go.name;
            var label = go.GetComponent<Text>();
            if (label != null && label.text != "")
            {
                line += " \"" + label.text.Replace("\n", "\\n") + "\"";
            }
            var button = go.GetComponent<Button>();
            if (button != null)
            {
                line += button.interactable ? " [button]" : " [button: off]";
            }
            text.WriteLine(line);
            foreach (Transform child in go.transform)
            {
                Print(child.gameObject, depth + 1, text);
            }
        }
    }
}
