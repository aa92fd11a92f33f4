// The host's part: the battle scene (unit and UI managers, smoke text, loading, sortie, wait and auto buttons),
// the enemy unit prefab with its target button, and the won and lost effect prefabs.
using Jalriren.Battle.UI;
using Jalriren.Battle.Unit;
using Jalriren.SceneController;
using Jalriren.Sound;
using Scenes.ExpeditionMenu.Battle;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static partial class SceneContent
    {
        private static void RegisterBattle()
        {
            Prefab<EnemyBattleUnit>("Battle/EnemyBattleUnit", e => e.gameObject.AddComponent<Text>());
            Prefab<SEContainer>("Battle/WonEffect", e => e.gameObject.AddComponent<Text>().text = "勝利");
            Prefab<Text>("Battle/LostEffect", e => e.text = "敗北");
            Scene<BattleSceneController>("Battle", c =>
            {
                Child<BattleUnitManager>(c.gameObject, "BattleUnitManager").enemyUnitPrefab = Resources.Load<GameObject>("Battle/EnemyBattleUnit");
                var ui = Child<BattleUIManager>(c.gameObject, "BattleUIManager");
                ui.wonEffectPrefab = Resources.Load<GameObject>("Battle/WonEffect");
                ui.lostEffectPrefab = Resources.Load<GameObject>("Battle/LostEffect");
                Child<Text>(ui.loading.gameObject, "Text").text = "読み込み中";
                Set(ui.gameObject.AddComponent<SmokeText>(), "_text", Child<Text>(ui.gameObject, "smokeText"));
                foreach (var (button, label) in new[] { ("OnClickSortieButton", "出撃"), ("OnClickWaitButton", "待機"), ("OnClickAutoButton", "オート") })
                {
                    c.FindDeep(button, false).GetComponentInChildren<Text>().text = label;
                }
            });
        }
    }
}
