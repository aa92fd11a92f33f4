/*
 * The kinds of dialog, as reported by each window's windowType.
 */
namespace Jalriren.Core
{
    public enum WindowType
    {
        Confirm,
        YesNo
    }
}
