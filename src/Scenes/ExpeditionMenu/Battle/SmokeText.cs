/*
 * Shows a short message; with auto-hide on, hides it after 2 s and then runs a_onHidden.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes.ExpeditionMenu.Battle
{
    public class SmokeText : MonoBehaviour
    {
        private const float SHOW_SEC = 2f;

        [SerializeField]
        private Text _text;

        public void Show(string a_msg, Action a_onHidden, bool a_autoHide)
        {
            // Stopping coroutines first gives each new message its full 2 s, so a pending hide is
            // cancelled and its a_onHidden never runs. Without auto-hide, a_onHidden is ignored
            // and the text stays visible.
            StopAllCoroutines();
            _text.text = a_msg;
            _text.gameObject.SetActive(true);
            if (a_autoHide)
            {
                StartCoroutine(HideLater(a_onHidden));
            }
        }

        private IEnumerator HideLater(Action a_onHidden)
        {
            yield return new WaitForSeconds(SHOW_SEC);
            _text.gameObject.SetActive(false);
            if (a_onHidden != null)
            {
                a_onHidden();
            }
        }
    }
}
