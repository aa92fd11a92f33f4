/*
 * Checks two UI scenes through their live components: the 3D character chip's animation label and
 * mirroring as its yaw turns plus its reaction to a click, and the scroll list's unit names, its
 * inertia after leaving and its rebuild on return.
 */
using System.Linq;
using Jalriren.SceneController;
using Jalriren.SwfMovieClip;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Jalriren.Tests
{
    public class ChipTests
    {
        [Fact]
        public void ChipFollowsCharacterFacingAndSurprisesOnClick()
        {
            Game.Open("CharChip");
            var character = Object.FindObjectOfType<NVCharChip3d>();
            var clip = Object.FindObjectOfType<ShikihimeMovieClip>();
            character.SetAIState(NVCharChip3d.AIState.Stay);
            // Each tuple is yaw, expected label and reverse flag: 330 and 10 give back-facing
            // mirrored, 90 front mirrored, 180 front unmirrored and 270 back unmirrored.
            foreach (var (yaw, label, reverse) in new[] { (330f, "stay_b", true), (10f, "stay_b", true), (90f, "stay_f", true), (180f, "stay_f", false), (270f, "stay_b", false) })
            {
                character.transform.localRotation = Quaternion.Euler(0f, yaw, 0f);
                // One frame must run so the chip reads the new rotation before the clip is
                // checked.
                EngineLoop.RunFrame();
                Assert.Equal((label, reverse), (clip.currentLabel, clip.reverse));
            }

            Game.Click("OnClick");
            Assert.Equal(NVCharChip3d.AIState.Surprise, character.aiState);
            Assert.Equal("surprise_b", clip.currentLabel);
        }

        [Fact]
        public void ScrollListShowsTheUnitsOnEveryEnterAndStopsOnQuit()
        {
            var names = new[] { "白兎", "狐火", "雪女" };
            Game.Open("SimpleScrollView");
            var rect = Object.FindObjectOfType<ScrollRect>();
            Assert.Equal(names, rect.content.GetComponentsInChildren<Text>().Select(t => t.text));
            Assert.True(rect.inertia);

            // rect still refers to the list from the first visit, and opening School must switch
            // its inertia off.
            Game.Open("School");
            Assert.False(rect.inertia);
            Game.Open("SimpleScrollView");
            Assert.Equal(names, Object.FindObjectOfType<ScrollRect>().content.GetComponentsInChildren<Text>().Select(t => t.text));
        }
    }
}
