/*
 * A two-button dialog: each button runs its own callback, which may be null, then destroys the
 * window and its modal.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Jalriren.Core
{
    public class YesNoWindow : WindowBase
    {
        public Text title;
        public Text message;
        public Button yesButton;
        public Button noButton;

        public override WindowType windowType { get { return WindowType.YesNo; } }

        public static YesNoWindow Build(string title, string message, Action onYes, Action onNo, string yesText, string noText, bool flag = false)
        {
            var window = Instantiate(Resources.Load<GameObject>("Window/YesNoWindow")).GetComponent<YesNoWindow>();
            window.title.text = title;
            window.message.text = message;
            window.yesButton.GetComponentInChildren<Text>().text = yesText;
            window.noButton.GetComponentInChildren<Text>().text = noText;
            // The lambdas capture the new window, so each button answers for its own instance.
            window.yesButton.onClick.AddListener(() => window.Answer(onYes));
            window.noButton.onClick.AddListener(() => window.Answer(onNo));
            return window;
        }

        /// <summary>
        /// A base Close, such as an outside click on the modal, skips both callbacks; only the two
        /// buttons come through here.
        /// </summary>
        private void Answer(Action callback)
        {
            if (callback != null)
                callback();
            AnimationClose();
        }
    }
}
