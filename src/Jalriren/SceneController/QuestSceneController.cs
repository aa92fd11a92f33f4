/*
 * Lists the quests of one NPC. Load fetches the quests from the quest proxy, and LoadScene then
 * builds one list item per quest. Opening an item goes to quest info. Receiving a reward calls
 * Load again with the same NPC and return callback, so the list refreshes and keeps its custom
 * return behaviour.
 */
using Jalriren.Core;
using Jalriren.VO;
using Scenes.School.Quest;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Jalriren.SceneController
{
    public class QuestSceneController : SceneControllerBase
    {
        [SerializeField]
        QuestScrollView _scrollView;

        public override string sceneName { get { return "Quest"; } }

        public static void Load(int npcCode, Action returnButtonCallback = null)
        {
            App.proxy.questProxy.LoadQuests(npcCode, (questVOs) => LoadScene(questVOs, npcCode, returnButtonCallback));
        }

        public static void LoadScene(List<QuestVO> questVOs, int npcCode, Action returnButtonCallback = null)
        {
            SceneLoader.Instance.LoadSceneAsync("Quest", (c) =>
            {
                var controller = c as QuestSceneController;
                // A null callback is acceptable: the base class then falls back to the school
                // default that Awake sets.
                controller.onReturnButtonClick = returnButtonCallback;
                controller._scrollView.Init(questVOs.Select(questVO => new QuestsListItemVO
                {
                    questVO = questVO,
                    callback = QuestInfoSceneController.Load,
                    callbackReceive = () => Load(npcCode, returnButtonCallback)
                }).ToList());
            });
        }

        protected override void Awake()
        {
            base.Awake();
            onReturnButtonClickDefault = SchoolSceneController.Load;
        }
    }
}
