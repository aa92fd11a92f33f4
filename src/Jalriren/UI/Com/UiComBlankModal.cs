/*
 * Lets any code hide the most recently awakened blank modal through a static handle. Hide does
 * nothing if no instance exists or if it was destroyed.
 */
using UnityEngine;

namespace Jalriren.UI.Com
{
    public class UiComBlankModal : MonoBehaviour
    {
        private static UiComBlankModal _instance;

        private void Awake()
        {
            _instance = this;
        }

        public static void Hide()
        {
            if (_instance)
            {
                _instance.gameObject.SetActive(false);
            }
        }
    }
}
