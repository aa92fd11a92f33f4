/*
 * Swaps scenes through a coroutine on App.Instance: the current scene controller is told to quit,
 * the new scene loads, and its controller goes to the caller before Enter runs. The class also
 * offers a close-only message dialog and a way to hide every background.
 */
using Jalriren.SceneController;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Jalriren.Core
{
    public class SceneLoader
    {
        public static readonly SceneLoader Instance = new SceneLoader();

        public void LoadSceneAsync(string sceneName, Action<SceneControllerBase> onLoaded)
        {
            App.Instance.StartCoroutine(Load(sceneName, onLoaded));
        }

        private IEnumerator Load(string sceneName, Action<SceneControllerBase> onLoaded)
        {
            var current = UnityEngine.Object.FindObjectOfType<SceneControllerBase>();
            if (current != null)
                current.Quit();
            SceneManager.LoadScene(sceneName);
            // LoadScene takes effect on the next frame, so this wait lets FindObjectOfType see the
            // new scene's controller.
            yield return null;

            var controller = UnityEngine.Object.FindObjectOfType<SceneControllerBase>();
            if (onLoaded != null)
                onLoaded(controller);
            controller.Enter();
        }

        public void ShowHTTPConnectionModal(string message, bool isCloseByOutside)
        {
            WindowManager.OpenWithModal(ConfirmWindow.Build(string.Empty, message, null, "閉じる"), isCloseByOutside);
        }

        public void DisableAllBackground()
        {
            foreach (Transform background in App.Instance.FindDeep("Background", true).transform)
                background.gameObject.SetActive(false);
        }
    }
}
