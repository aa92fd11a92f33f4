// The host's part: the quest scenes (event list, quest list, quest info, exp result, region list) and their row prefabs.
using System.Reflection;
using Jalriren.SceneController;
using Jalriren.UI;
using Scenes.School.Quest;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static partial class SceneContent
    {
        private static void RegisterQuest()
        {
            Prefab<QuestScrollViewItem>("School/QuestScrollViewItem", i =>
            {
                // FindDeep returns the first active match in depth-first order. The title text is
                // moved under the detail button so it sits inside that button.
                var button = i.FindDeep("button", false);
                button.GetComponentInChildren<Text>().text = "詳細";
                i.FindDeep("titleText", false).transform.SetParent(button.transform, false);
                i.FindDeep("receiveButton", false).GetComponentInChildren<Text>().text = "受け取る";
            });
            // Registered directly with Resources, not through Prefab, because this target row is a
            // bare GameObject with no component type for Build to fill. It has children Name,
            // Complete and Count/Value.
            Resources.Register("School/QuestTargetItem", () =>
            {
                var go = new GameObject("QuestTargetItem");
                Child<Text>(go, "Name");
                Child<Text>(go, "Complete").text = "達成";
                Child<Text>(Child(go, "Count"), "Value");
                return go;
            });
            Scene<EventQuestSceneController>("EventQuest", c =>
            {
                c.FindDeep("eventBannerGO", false).AddComponent<WWWTexture>();
                c.GetComponentInChildren<QuestScrollView>().cellPrefab = Resources.Load<GameObject>("School/QuestScrollViewItem");
                // Build creates an "OnClickEventRegionButton" button for the controller's public
                // parameterless OnClick method. Here that button is moved into eventRegionButtonGO
                // and given its label.
                var region = c.FindDeep("OnClickEventRegionButton", false);
                region.transform.SetParent(c.FindDeep("eventRegionButtonGO", false).transform, false);
                region.GetComponentInChildren<Text>().text = "イベント地域";
            });
            Scene<QuestSceneController>("Quest", c =>
                c.GetComponentInChildren<QuestScrollView>().cellPrefab = Resources.Load<GameObject>("School/QuestScrollViewItem"));
            Scene<QuestInfoSceneController>("QuestInfo", QuestInfo);
            // The same QuestInfo setup serves both controllers. The method-group conversion
            // compiles only because EventQuestInfoSceneController can be passed as a
            // QuestInfoSceneController.
            Scene<EventQuestInfoSceneController>("EventQuestInfo", QuestInfo);
            // These two scenes need nothing beyond what Build generates from their fields and
            // OnClick methods.
            Scene<QuestResultExpSceneController>("QuestResultExp");
            Scene<SoloBattleRegionListScene>("SoloBattleRegionList");
        }

        private static void QuestInfo(QuestInfoSceneController c)
        {
            c.FindDeep("achievedStamp", false).SetActive(false);
            foreach (var n in new[] { "requireNum", "requireItemUnit" })
            {
                // The required count and its unit text are both moved into requireNumGO, so they
                // are grouped under one parent.
                c.FindDeep(n, false).transform.SetParent(c.FindDeep("requireNumGO", false).transform, false);
            }
            c.FindDeep("decideButton", false).GetComponentInChildren<Text>().text = "報酬を受け取る";
            // The field is looked up on QuestInfoSceneController, its declaring class, so the
            // lookup also works when c is the event subclass. Fill would skip this field because
            // its name contains "Prefab".
            typeof(QuestInfoSceneController).GetField("_textListItemPrefab", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(c, Resources.Load<GameObject>("School/QuestTargetItem"));
        }
    }
}
