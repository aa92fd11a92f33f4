/*
 * Serves as a base controller for scenes that show one scroll list. Each time the scene is
 * entered, it destroys the content's existing children, turns inertia on and calls the virtual
 * scrollView. Subclasses override scrollView and fill the list through addScrollItem. Leaving the
 * scene turns inertia off.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalriren.Core;
using LitJson;

namespace Jalriren.SceneController
{
	public class SimpleScrollViewSceneController : SceneControllerBase {

		[SerializeField]
		private GameObject _listItemPrefab = null;

        [SerializeField]
        protected ScrollRect _scrollRect = null;
        /// <summary>
        /// Uses the serialized ScrollRect when one is assigned; otherwise it finds "ScrollView"
        /// under mainGO once and caches it.
        /// </summary>
        private ScrollRect scrollRect
        {
            get
            {
                if (_scrollRect == null)
                {
                    _scrollRect = mainGO.FindDeep("ScrollView", true).GetComponent<ScrollRect>();
                }
                return _scrollRect;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            onBeforeEnter += () =>
            {
                // Unity's Destroy is deferred to the end of the frame, so iterating while
                // destroying works, but the old children still exist while scrollView runs in the
                // same frame.
                foreach( RectTransform child in scrollRect.content ){
					Destroy(child.gameObject);
                }

                scrollRect.inertia = true;
                scrollView();
            };
            onBeforeQuit += () =>
            {
                scrollRect.inertia = false;
            }; 
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Creates one row from the prefab under the scroll content and returns it for the caller
        /// to fill.
        /// </summary>
        public GameObject addScrollItem()
        {
            var go = GameObject.Instantiate(_listItemPrefab);
			go.transform.SetParent(scrollRect.content, false);
            return go; 
        }

        public virtual void scrollView()
        {
        }
	}
}
