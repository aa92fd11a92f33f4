/*
 * Quest requests for listing event and NPC quests, accepting, cancelling and completing. Accept
 * and cancel return the NPC's refreshed quest list, and accept and complete also hand a story to
 * the caller.
 */
using Jalriren.Core;
using Jalriren.VO;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Jalriren.Proxy
{
    public class QuestProxy : ProxyBase
    {
        public void LoadEventQuests(Action<EventQuestVO> onLoaded)
        {
            Post("/quest/event", null, json => onLoaded(To<EventQuestVO>(json["event_quest"])));
        }

        public void LoadQuests(int npcCode, Action<List<QuestVO>> onLoaded)
        {
            var form = new WWWForm();
            form.AddField("npc_code", npcCode);
            Post("/quest/list", form, json => onLoaded(To<List<QuestVO>>(json["quests"])));
        }

        public void Accept(int questId, int npcCode, Action<List<QuestVO>, StoryVO> onSuccess)
        {
            var form = new WWWForm();
            form.AddField("quest_id", questId);
            form.AddField("npc_code", npcCode);
            // A null story node reaches onSuccess as null through To.
            Post("/quest/accept", form, json => onSuccess(To<List<QuestVO>>(json["quests"]), To<StoryVO>(json["story"])));
        }

        public void Cancel(int questId, Action<List<QuestVO>> onSuccess)
        {
            var form = new WWWForm();
            form.AddField("quest_id", questId);
            Post("/quest/cancel", form, json => onSuccess(To<List<QuestVO>>(json["quests"])));
        }

        /// <summary>
        /// onError runs after the error dialog closes; the other calls here take no error callback.
        /// </summary>
        public void CompleteWithCheckItemLimitOver(QuestVO quest, Action<StoryVO, QuestResultVO> onSuccess, Action onError)
        {
            var form = new WWWForm();
            // Only the quest id is sent, and the returned player is stored before onSuccess runs.
            form.AddField("quest_id", quest.id);
            Post("/quest/complete", form, json =>
            {
                App.core.playerVO = To<PlayerVO>(json["player"]);
                onSuccess(To<StoryVO>(json["story"]), To<QuestResultVO>(json["result"]));
            }, onError);
        }
    }
}
