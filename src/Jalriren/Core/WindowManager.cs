/*
 * Hosts dialogs under one persistent object that App creates. OpenWithModal parents a fresh modal
 * and then the window, so the window is the later sibling and draws above the modal.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Jalriren.Core
{
    public class WindowManager : MonoBehaviour
    {
        public static WindowManager instance;

        void Awake()
        {
            instance = this;
        }

        public static void OpenWithModal(WindowBase window, bool isCloseByOutside = false)
        {
            window._modal = WindowModal.Build();
            window._modal.transform.SetParent(instance.transform, false);
            window.transform.SetParent(instance.transform, false);
            if (isCloseByOutside)
                window._modal.GetComponent<Button>().onClick.AddListener(window.Close);
        }
    }
}
