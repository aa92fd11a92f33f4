/*
 * Shows the experience gained from a finished quest and points the return button at the quest list
 * of that quest's NPC. Both are set in the load callback, after the scene's controller exists.
 */
using Jalriren.Core;
using Jalriren.VO;
using UnityEngine;
using UnityEngine.UI;

namespace Jalriren.SceneController
{
    public class QuestResultExpSceneController : SceneControllerBase
    {
        [SerializeField]
        Text _expText;

        public override string sceneName { get { return "QuestResultExp"; } }

        public static void LoadScene(QuestVO questVO, QuestResultVO resultVO, bool flag)
        {
            SceneLoader.Instance.LoadSceneAsync("QuestResultExp", (c) =>
            {
                var controller = c as QuestResultExpSceneController;
                controller._expText.text = "経験値を " + resultVO.exp + " 獲得しました";
                controller.onReturnButtonClickDefault = () => QuestSceneController.Load(questVO.npc_code);
            });
        }
    }
}
