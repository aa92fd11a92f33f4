// The host's part: the soul exchange scenes (offer list, detail) and the offer row prefab.
using Jalriren.SceneController;
using Jalriren.UI;
using Scenes.School.Exchange;
using Scenes.School.ExchangeItemList;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static partial class SceneContent
    {
        private static void RegisterExchange()
        {
            Prefab<ExchangeSoulListItem>("School/ExchangeSoulListItem", item =>
            {
                // The "button" child made from the `_button` field is removed, and the field is
                // pointed at whatever Button sits on the row object itself.
                Object.DestroyImmediate(item.transform.Find("button").gameObject);
                Set(item, "_button", item.GetComponent<Button>());
                // The row's three require slots are named requireSoulGO1 to requireSoulGO3. Each
                // must already exist as a filled child, or Find returns null and the access
                // throws.
                for (var i = 1; i <= 3; i++)
                {
                    var slot = item.transform.Find("requireSoulGO" + i).gameObject;
                    Child<ItemIcon>(slot, "RequireItemIcon");
                    Child<Text>(Child(slot, "RequireItemNum"), "Num");
                }
            });
            Scene<ExchangeSoulListSceneController>("ExchangeSoulList", c =>
                c.GetComponentInChildren<ExchangeSoulListScrollView>().cellPrefab = Resources.Load<GameObject>("School/ExchangeSoulListItem"));
            Scene<ExchangeSoulDetailSceneController>("ExchangeSoulDetail", c =>
            {
                // Gives both haveSoulGO1 to haveSoulGO3 and requireSoulGO1 to requireSoulGO3 an
                // ItemIcon and an ItemNum text, so the detail screen can fill all six slots.
                for (var i = 1; i <= 3; i++)
                {
                    foreach (var slot in new[] { "haveSoulGO", "requireSoulGO" })
                    {
                        var go = c.transform.Find(slot + i).gameObject;
                        Child<ItemIcon>(go, "ItemIcon");
                        Child<Text>(go, "ItemNum");
                    }
                }
                // The over-carry-limit notice gets its text but starts hidden.
                var overLimit = c.transform.Find("overCarryLimitTextGO").gameObject;
                Child<Text>(overLimit, "Text").text = "所持上限を超えます";
                overLimit.SetActive(false);
            });
        }
    }
}
