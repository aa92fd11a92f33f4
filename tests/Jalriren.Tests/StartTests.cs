/*
 * Checks that Game.Start fills App.core from the host server's state, then that a scene loads,
 * enters and quits in a fixed order of callbacks. Game.Start copies the player id, the unit count,
 * a game-info field and a non-empty list of job image masters into App.core. A scene controller
 * registered under "Steps" records each lifecycle callback in one static list, which the scene
 * loader's callback also appends to. The test compares that list by position: three entries on
 * entering, then two more after the return button leads to the School scene.
 */
using System.Collections.Generic;
using Example;
using Jalriren.Core;
using Jalriren.SceneController;
using UnityEngine.SceneManagement;
using Xunit;

namespace Jalriren.Tests
{
    public class StartTests
    {
        private class StepsSceneController : SceneControllerBase
        {
            /// <summary>
            /// Static so the loader's callback, which has no controller instance, and the
            /// controller both append to one list; only the test's Clear empties it.
            /// </summary>
            public static List<string> steps = new List<string>();

            protected override void Awake()
            {
                base.Awake();
                onBeforeEnter += () => steps.Add("beforeEnter");
                onEnterComplete += () => steps.Add("enterComplete");
                onBeforeQuit += () => steps.Add("beforeQuit");
                // The return button's default action loads School, which the test detects through
                // the active scene name.
                onReturnButtonClickDefault = SchoolSceneController.Load;
            }

            protected override void OnQuitCompleteLocal()
            {
                steps.Add("quitComplete");
            }
        }

        [Fact]
        public void StartLoadsGameInfoAndPlayerThenScenesEnterAndLeave()
        {
            Game.Start();
            var player = Host.server.state["player"];
            Assert.Equal((int)player["id"], App.core.playerVO.id);
            Assert.Equal(Host.server.state["units"].AsArray().Count, App.core.unitVOs.Count);
            Assert.Equal((int)Host.server.state["game_info"]["increase_unit_max_num_by_item"], App.core.gameInfoVO.increase_unit_max_num_by_item);
            Assert.NotEmpty(App.core.jobImageMasters);

            SceneContent.Scene<StepsSceneController>("Steps");
            // Cleared after registration and before loading, because the asserts below read
            // entries by index from the start.
            StepsSceneController.steps.Clear();
            App.sceneLoader.LoadSceneAsync("Steps", c => StepsSceneController.steps.Add("loaded " + c.GetType().Name));
            // Three entries means the load callback and both enter events have run; their order is
            // checked next.
            Assert.True(Game.Wait(() => StepsSceneController.steps.Count == 3));
            Assert.Equal(new[] { "loaded StepsSceneController", "beforeEnter", "enterComplete" }, StepsSceneController.steps);

            Game.Click("OnClickReturnButton");
            Assert.True(Game.Wait(() => SceneManager.GetActiveScene().name == "School"));
            // Entries 3 and 4 are the quit events, after the three recorded on entry.
            Assert.Equal(new[] { "beforeQuit", "quitComplete" }, StepsSceneController.steps.GetRange(3, 2));
        }
    }
}
