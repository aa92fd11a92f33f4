using Jalriren.Core;
using Jalriren.VO;

namespace Jalriren.SceneController
{
    public class QuestResultExpSceneController : SceneControllerBase
    {
        public override string sceneName { get { return "QuestResultExp"; } }

        public static void LoadScene(QuestVO questVO, QuestResultVO resultVO, bool flag)
        {
            SceneLoader.Instance.LoadSceneAsync("QuestResultExp", (c) =>
            {
                (c as QuestResultExpSceneController).onReturnButtonClickDefault = () => QuestSceneController.Load(questVO.npc_code);
            });
        }
    }
}
