using Jalriren.Core;
using Jalriren.VO;

namespace Jalriren.SceneController
{
    public class EventQuestInfoSceneController : SceneControllerBase
    {
        public override string sceneName { get { return "EventQuestInfo"; } }

        public static void Load(QuestVO questVO)
        {
            SceneLoader.Instance.LoadSceneAsync("EventQuestInfo", null);
        }

        protected override void Awake()
        {
            base.Awake();
            onReturnButtonClickDefault = () => EventQuestSceneController.Load();
        }
    }
}
