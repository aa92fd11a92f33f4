/*
 * Shows or hides the loading indicator by switching its own GameObject on or off.
 */
using UnityEngine;

namespace Jalriren.UI.Com
{
    public class UiComLoading : MonoBehaviour
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
