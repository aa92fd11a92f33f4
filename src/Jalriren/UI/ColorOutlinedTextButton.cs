/*
 * Adds no behaviour of its own and works exactly like a Unity Button.
 */
using UnityEngine.UI;

namespace Jalriren.UI
{
    public class ColorOutlinedTextButton : Button
    {
    }
}
