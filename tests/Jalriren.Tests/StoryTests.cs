/*
 * Drives StoryManager through stories on top of the School scene and checks how it shows,
 * advances, skips and ends them. Play starts a three-scene story and waits for its CanvasGroup to
 * fade fully in, then switches to a story BGM. AssertEnded checks the shared end state: the end
 * callback ran exactly once, the manager's object is inactive and transparent, and the school BGM
 * plays again. The tests cover tapping through every scene, skipping behind a confirmation dialog,
 * and skipping a story before its pictures have loaded.
 */
using System.Collections.Generic;
using Example;
using Jalriren.Core;
using Jalriren.VO;
using UnityEngine;
using Xunit;

namespace Jalriren.Tests
{
    public class StoryTests
    {
        /// <summary>
        /// Counts calls of the end callback passed to storyPlay; xUnit builds a new class instance
        /// for each fact, so every test starts at 0.
        /// </summary>
        private int _calls;

        private StoryVO Play(bool skipDialog)
        {
            Game.Open("School");
            // School BGM is set first so that AssertEnded can check it comes back after the story
            // switches to bgm_story.
            SoundManager.Instance.PlayBGM("bgm_school");
            var story = new StoryVO
            {
                bg_code = 3,
                story_bg_asset_bundle_path = "story/bg",
                skip_dialog_flg = skipDialog,
                sceneVOs = new List<SceneVO>
                {
                    new SceneVO { text = "一", face_scene_asset_bundle_path = "story/face1" },
                    new SceneVO { text = "二", face_scene_asset_bundle_path = "story/face2" },
                    new SceneVO { text = "三" }
                }
            };
            StoryManager.Instance.storyPlay(story, () => _calls++);
            var group = StoryManager.Instance.GetComponent<CanvasGroup>();
            // After 0.2 seconds the fade must be midway, between 0.1 and 0.9, so it is neither
            // instant nor stalled.
            EngineLoop.RunFor(0.2f);
            Assert.InRange(group.alpha, 0.1f, 0.9f);
            Assert.True(Game.Wait(() => group.alpha == 1f));
            // Changing BGM only after the fade means the end of the story has to restore
            // bgm_school rather than leave the current track playing.
            SoundManager.Instance.PlayBGM("bgm_story");
            return story;
        }

        private void AssertEnded()
        {
            Assert.Equal(1, _calls);
            Assert.True(Game.Wait(() => !StoryManager.Instance.gameObject.activeSelf));
            Assert.Equal(0f, StoryManager.Instance.GetComponent<CanvasGroup>().alpha);
            Assert.Equal("bgm_school", SoundManager.Instance.bgmPlayer.playingBGMName);
        }

        [Fact]
        public void StoryShowsEachSceneOnTapThenEndsOnceAndRestoresBgm()
        {
            var story = Play(false);
            // The story was built with bg_code 3; the test expects storyPlay to have changed the
            // passed object to 4.
            Assert.Equal(4, story.bg_code);
            var screen = Host.Show();
            Assert.Contains("text \"一\"", screen);
            Assert.Contains("story/bg(Clone)", screen);
            Assert.Contains("story/face1(Clone)", screen);
            Game.Click("nextButton");
            screen = Host.Show();
            Assert.Contains("text \"二\"", screen);
            Assert.Contains("story/face2(Clone)", screen);
            // Advancing must remove the first face picture, not stack the second on top of it.
            Assert.DoesNotContain("story/face1(Clone)", screen);
            Game.Click("nextButton");
            Assert.Contains("text \"三\"", Host.Show());
            // The third scene has no face path; the callback fires only on the tap after the last
            // scene.
            Assert.Equal(0, _calls);
            Game.Click("nextButton");
            AssertEnded();
        }

        [Fact]
        public void SkipWithDialogFlagAsksFirstThenEndsTheStory()
        {
            Play(true);
            Game.Click("skipButtonGO");
            // With skip_dialog_flg true, skip opens a confirmation instead of ending, so the
            // callback is still 0 until yes is clicked.
            Assert.Contains("スキップしますか", Host.Show());
            Assert.Equal(0, _calls);
            Game.Click("yesButton");
            AssertEnded();
        }

        [Fact]
        public void StorySkippedBeforeItsPicturesLoadLeavesNoBackgroundInTheNext()
        {
            Game.Open("School");
            // This story has no end callback and is skipped at once, before its background can
            // load; the next story must show only its own background.
            StoryManager.Instance.storyPlay(new StoryVO { story_bg_asset_bundle_path = "story/skipped", sceneVOs = new List<SceneVO> { new SceneVO() } });
            Game.Click("skipButtonGO");
            Assert.True(Game.Wait(() => !StoryManager.Instance.gameObject.activeSelf));
            Play(false);
            var screen = Host.Show();
            Assert.Contains("story/bg(Clone)", screen);
            Assert.DoesNotContain("story/skipped(Clone)", screen);
            // skip_dialog_flg is false here, so skip ends the story without a dialog.
            Game.Click("skipButtonGO");
            Assert.True(Game.Wait(() => !StoryManager.Instance.gameObject.activeSelf));
        }
    }
}
