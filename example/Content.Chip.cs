// The host's part: the content of the character chip scene (a 3D character with its 2D chip) and of the scroll screens.
using System.Reflection;
using Jalriren.Core;
using Jalriren.SceneController;
using Jalriren.SwfMovieClip;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class SceneContent
    {
        private static void RegisterChip()
        {
            // The chip prefab gets a ClipLabel on its MovieClip child, so the chip shows the
            // clip's current label and updates it every frame.
            Prefab<NVCharChip2d>("Chip/NVCharChip2d", chip => Child<ShikihimeMovieClip>(chip.gameObject, "MovieClip").gameObject.AddComponent<ClipLabel>());
            Prefab<Text>("List/ScrollItem");
            Scene<UnitListSceneController>("SimpleScrollView", c =>
            {
                // Build has already made a "scrollRect" child for the `_scrollRect` field, because
                // Fill trims the leading underscore. That child is destroyed and the field
                // cleared, and the rows go into the "ScrollView" child under mainGO instead.
                Object.DestroyImmediate(c.transform.Find("scrollRect").gameObject);
                Set(c, "_scrollRect", null);
                var scrollView = Child<ScrollRect>(c.transform.Find("mainGO").gameObject, "ScrollView");
                Child<Text>(scrollView.content.gameObject, "ScrollItem").text = "サンプル";
                // The prefab field is set by hand because Fill skips fields whose name contains
                // "Prefab". It is looked up on the base class because GetField on the derived
                // runtime type does not return a private field declared in a base class.
                typeof(SimpleScrollViewSceneController).GetField("_listItemPrefab", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(c, Resources.Load<GameObject>("List/ScrollItem"));
            });
            Scene<SceneControllerBase>("CharChip", c =>
            {
                var layer = Child(c.gameObject, "ChipLayer");
                var character = Child(c.gameObject, "Character").AddComponent<NVCharChip3d>();
                character.chipPrefab = Resources.Load<GameObject>("Chip/NVCharChip2d");
                character.chipLayer = layer.transform;
                character.uiCamera = Child<Camera>(layer, "UICamera");
                character.chipAsset = ScriptableObject.CreateInstance<MovieClipAsset>();
                character.baseHeight = -200f;
                // Takes the first unit, so App.core.unitVOs must be non-empty by the time the
                // scene is built.
                character.unitVO = App.core.unitVOs[0];
            });
        }

        private class ClipLabel : Text
        {
            /// <summary>
            /// Rewrites the label every frame. A clip at label "walk" playing backwards shows "walk
            /// reverse".
            /// </summary>
            private void Update()
            {
                var clip = GetComponent<ShikihimeMovieClip>();
                text = clip.currentLabel + (clip.reverse ? " reverse" : "");
            }
        }

        private class UnitListSceneController : SimpleScrollViewSceneController
        {
            /// <summary>
            /// Adds one row per unit in App.core.unitVOs, showing the unit's name.
            /// </summary>
            public override void scrollView()
            {
                foreach (var unit in App.core.unitVOs)
                {
                    addScrollItem().GetComponent<Text>().text = unit.name;
                }
            }
        }
    }
}
