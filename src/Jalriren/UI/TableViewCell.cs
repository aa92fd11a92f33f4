/*
 * Base class for a list cell that redraws itself from one data item of type T.
 */
using UnityEngine;

namespace Jalriren.UI
{
    public abstract class TableViewCell<T> : MonoBehaviour
    {
        public abstract void UpdateContent(T item);
    }
}
