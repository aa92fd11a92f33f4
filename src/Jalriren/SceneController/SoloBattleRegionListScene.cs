/*
 * Loads the solo battle region list and stores the given return callback. When that callback is
 * null, the return button falls back to the school scene that Awake sets.
 */
using Jalriren.Core;
using System;

namespace Jalriren.SceneController
{
    public class SoloBattleRegionListScene : SceneControllerBase
    {
        public override string sceneName { get { return "SoloBattleRegionList"; } }

        public static void Load(bool flag, Action returnCallback)
        {
            SceneLoader.Instance.LoadSceneAsync("SoloBattleRegionList", (c) =>
            {
                (c as SoloBattleRegionListScene).onReturnButtonClick = returnCallback;
            });
        }

        protected override void Awake()
        {
            base.Awake();
            onReturnButtonClickDefault = SchoolSceneController.Load;
        }
    }
}
