using Jalriren.Core;
using Jalriren.VO;
using System;
using System.Collections.Generic;

namespace Jalriren.SceneController
{
    public class QuestSceneController : SceneControllerBase
    {
        public override string sceneName { get { return "Quest"; } }

        public static void Load(int npcCode, Action returnButtonCallback = null)
        {
            SceneLoader.Instance.LoadSceneAsync("Quest", (c) =>
            {
                if (returnButtonCallback != null)
                    (c as QuestSceneController).onReturnButtonClick = returnButtonCallback;
            });
        }

        public static void LoadScene(List<QuestVO> questVOs, int npcCode)
        {
            SceneLoader.Instance.LoadSceneAsync("Quest", null);
        }

        protected override void Awake()
        {
            base.Awake();
            onReturnButtonClickDefault = SchoolSceneController.Load;
        }
    }
}
