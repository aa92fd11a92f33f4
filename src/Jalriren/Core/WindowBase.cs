/*
 * The base of all dialogs: Close is the overridable entry point, and AnimationClose runs Dispose,
 * then destroys the modal set by WindowManager and the window itself.
 */
using UnityEngine;

namespace Jalriren.Core
{
    public abstract class WindowBase : MonoBehaviour
    {
        internal WindowModal _modal;

        public abstract WindowType windowType { get; }

        protected virtual void Dispose()
        {
        }

        public virtual void Close()
        {
            AnimationClose();
        }

        public void AnimationClose()
        {
            Dispose();
            if (_modal != null)
                Destroy(_modal.gameObject);
            Destroy(gameObject);
        }
    }
}
