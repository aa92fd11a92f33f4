/*
 * Gives every scene controller its return-button and lifecycle hooks. The return button uses
 * onReturnButtonClick when it is set and otherwise falls back to onReturnButtonClickDefault.
 * Because these are separate fields, a default set in Awake never overwrites a callback set by a
 * loader. Enter runs onBeforeEnter and then onEnterComplete; Quit runs onBeforeQuit and then
 * OnQuitCompleteLocal.
 */
using System;
using UnityEngine;

namespace Jalriren.SceneController
{
    public class SceneControllerBase : MonoBehaviour
    {
        [SerializeField]
        protected GameObject mainGO;
        [SerializeField]
        protected GameObject mainContentGO;

        protected Action onReturnButtonClick;
        protected Action onReturnButtonClickDefault;
        protected Action onBeforeEnter;
        public Action onEnterComplete;
        protected Action onBeforeQuit;

        /// <summary>
        /// Returns an empty string by default; subclasses return the name of the scene they load.
        /// </summary>
        public virtual string sceneName { get { return string.Empty; } }

        public virtual string explainText { get { return string.Empty; } }

        protected virtual void Awake()
        {
        }

        protected virtual void Update()
        {
        }

        public virtual void Dispose()
        {
        }

        protected virtual void OnQuitCompleteLocal()
        {
        }

        /// <summary>
        /// Removes every subscriber of onEnterComplete, including those added with +=.
        /// </summary>
        public void ClearEventOnEnterComplete()
        {
            onEnterComplete = null;
        }

        public void OnClickReturnButton()
        {
            if (onReturnButtonClick != null)
                onReturnButtonClick();
            else if (onReturnButtonClickDefault != null)
                onReturnButtonClickDefault();
        }

        internal void Enter()
        {
            if (onBeforeEnter != null)
                onBeforeEnter();
            if (onEnterComplete != null)
                onEnterComplete();
        }

        internal void Quit()
        {
            if (onBeforeQuit != null)
                onBeforeQuit();
            OnQuitCompleteLocal();
        }
    }
}
