using System.Linq;
using Example;
using Jalriren.SceneController;
using Jalriren.SwfMovieClip;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Jalriren.Tests
{
    public class ChipTests
    {
        private class ListSceneController : SimpleScrollViewSceneController
        {
            public static int count;

            public override void scrollView()
            {
                for (var i = 1; i <= count; i++)
                {
                    addScrollItem().GetComponent<Text>().text = "項目" + i;
                }
            }

            public void OnClickUpdateButton()
            {
                onBeforeEnter();
            }
        }

        [Fact]
        public void ChipFollowsCharacterFacingAndSurprisesOnClick()
        {
            Game.Open("CharChip");
            var character = Object.FindObjectOfType<NVCharChip3d>();
            var clip = Object.FindObjectOfType<ShikihimeMovieClip>();
            character.SetAIState(NVCharChip3d.AIState.Stay);
            foreach (var (yaw, label, reverse) in new[] { (330f, "stay_b", true), (10f, "stay_b", true), (90f, "stay_f", true), (180f, "stay_f", false), (270f, "stay_b", false) })
            {
                character.transform.localRotation = Quaternion.Euler(0f, yaw, 0f);
                EngineLoop.RunFrame();
                Assert.Equal((label, reverse), (clip.currentLabel, clip.reverse));
            }

            EngineLoop.RunFor(2.5f);
            Assert.Equal(NVCharChip3d.AIState.Walk, character.aiState);
            Assert.Equal("walk_b", clip.currentLabel);
            var p = character.transform.position;
            Assert.Equal(new Vector3(p.x * 100f, (p.z + p.y) * 100f - 200f, 0f), clip.transform.parent.localPosition);
            Assert.True(p.z > 0.1f);

            Game.Click("OnClick");
            Assert.Equal(NVCharChip3d.AIState.Surprise, character.aiState);
            Assert.Equal("surprise_b", clip.currentLabel);
            EngineLoop.RunFor(0.6f);
            Assert.Equal(NVCharChip3d.AIState.Stay, character.aiState);
        }

        [Fact]
        public void ScrollListIsRebuiltOnEveryEnterAndStopsOnQuit()
        {
            Game.Start();
            SceneContent.ScrollScene<ListSceneController>("List");
            ListSceneController.count = 3;
            Game.Open("List");
            var rect = Object.FindObjectOfType<ScrollRect>();
            Assert.Equal(3, rect.content.childCount);

            ListSceneController.count = 2;
            Game.Click("OnClickUpdateButton");
            Assert.Equal(new[] { "項目1", "項目2" }, rect.content.GetComponentsInChildren<Text>().Select(t => t.text));
            Assert.True(rect.inertia);

            Game.Open("School");
            Assert.False(rect.inertia);
        }
    }
}
