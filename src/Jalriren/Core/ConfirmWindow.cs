/*
 * A one-button dialog built from a prefab: Build fills the texts and wires the button to Close,
 * and the caller then opens it through WindowManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Jalriren.Core
{
    public class ConfirmWindow : WindowBase
    {
        public Text title;
        public Text message;
        public Button closeButton;

        private Action _callback;

        public override WindowType windowType { get { return WindowType.Confirm; } }

        public static ConfirmWindow Build(string title, string message, Action callback, string closeButtonText)
        {
            var window = Instantiate(Resources.Load<GameObject>("Window/ConfirmWindow")).GetComponent<ConfirmWindow>();
            window.title.text = title;
            window.message.text = message;
            window._callback = callback;
            window.closeButton.GetComponentInChildren<Text>().text = closeButtonText;
            window.closeButton.onClick.AddListener(window.Close);
            return window;
        }

        /// <summary>
        /// The callback may be null, and it runs before the window and its modal are destroyed. An
        /// outside click with isCloseByOutside also lands here, so the callback runs on both paths.
        /// </summary>
        public override void Close()
        {
            if (_callback != null)
                _callback();
            AnimationClose();
        }
    }
}
