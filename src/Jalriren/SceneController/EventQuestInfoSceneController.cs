/*
 * Reuses the quest info screen for event quests. It loads its own scene, initialises the
 * controller with the chosen quest, and sets the return button to default to the event quest list.
 */
using Jalriren.Core;
using Jalriren.VO;

namespace Jalriren.SceneController
{
    public class EventQuestInfoSceneController : QuestInfoSceneController
    {
        public override string sceneName { get { return "EventQuestInfo"; } }

        public static new void Load(QuestVO questVO)
        {
            SceneLoader.Instance.LoadSceneAsync("EventQuestInfo", (c) => (c as EventQuestInfoSceneController).Init(questVO));
        }

        protected override void Awake()
        {
            base.Awake();
            onReturnButtonClickDefault = () => EventQuestSceneController.Load();
        }
    }
}
