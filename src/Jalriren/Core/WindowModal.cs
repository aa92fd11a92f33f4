/*
 * A backdrop instantiated from a prefab; WindowManager places one behind each dialog.
 */
using UnityEngine;

namespace Jalriren.Core
{
    public class WindowModal : MonoBehaviour
    {
        public static WindowModal Build()
        {
            return Instantiate(Resources.Load<GameObject>("Window/WindowModal")).GetComponent<WindowModal>();
        }
    }
}
