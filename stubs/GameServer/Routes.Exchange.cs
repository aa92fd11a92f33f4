// Stand-in for the game's server: soul exchange offers and exchanges, from the player's souls and items.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        private void ExchangeRoutes()
        {
            Route("/api/exchange/list", r => new JsonObject
            {
                ["exchange_items"] = new JsonArray(state["exchange_items"].AsArray()
                    .Where(o => (int)o["npc_code"] == r.Int("npc_code")).Select(ExchangeItemVO).ToArray())
            });
            Route("/api/exchange", r =>
            {
                var offer = state["exchange_items"].AsArray().First(o => (int)o["exchangeItemMasterVO"]["code"] == r.Int("code"));
                var master = offer["exchangeItemMasterVO"];
                var count = r.Int("count");
                if (count < 1 || count > ExchangeAvailable(offer))
                {
                    throw new ServerError("霊珠が足りないため交換できません");
                }
                var codes = offer["require_item_codes"].AsArray();
                for (var i = 0; i < codes.Count; i++)
                {
                    ExchangeNum((int)codes[i], -count * (int)master["require_count" + (i + 1)]);
                }
                ExchangeNum((int)offer["reward_item_code"], count * (int)master["reward_item_count"]);
                offer["exchanged"] = (int)offer["exchanged"] + count;
                return new JsonObject { ["reward_item_count"] = count * (int)master["reward_item_count"] };
            });
        }

        private JsonNode ExchangeItemVO(JsonNode offer)
        {
            var reward = OwnedItem((int)offer["reward_item_code"]);
            var available = ExchangeAvailable(offer);
            var vo = new JsonObject
            {
                ["exchangeItemMasterVO"] = offer["exchangeItemMasterVO"].DeepClone(),
                ["has_reward_item_num"] = reward["num"].DeepClone(),
                ["reward_item_limit_quantity"] = reward["limit_quantity"].DeepClone(),
                ["tradeAvailableNum"] = available,
                ["exchenge_limit_num"] = offer["exchenge_limit_num"].DeepClone(),
                ["achived"] = available > 0
            };
            foreach (var field in new[] { "name", "icon_path", "rarity" })
            {
                vo["exchange_reward_item_" + field] = reward[field].DeepClone();
            }
            var codes = offer["require_item_codes"].AsArray();
            for (var i = 1; i <= codes.Count; i++)
            {
                vo["exchange_require_item_icon_path" + i] = state["soul_item_masters"].AsArray().First(s => (int)s["code"] == (int)codes[i - 1])["icon_path"].DeepClone();
                vo["has_require_item_num" + i] = ExchangeNum((int)codes[i - 1]);
            }
            return vo;
        }

        private int ExchangeAvailable(JsonNode offer)
        {
            var limit = (int)offer["exchenge_limit_num"];
            var available = limit > 0 ? limit - (int)offer["exchanged"] : int.MaxValue;
            var codes = offer["require_item_codes"].AsArray();
            for (var i = 0; i < codes.Count; i++)
            {
                var require = (int)offer["exchangeItemMasterVO"]["require_count" + (i + 1)];
                if (require > 0)
                {
                    available = Math.Min(available, ExchangeNum((int)codes[i]) / require);
                }
            }
            return available;
        }

        private JsonNode OwnedItem(int code)
        {
            return state["items"].AsArray().FirstOrDefault(item => (int)item["code"] == code);
        }

        private int ExchangeNum(int code, int add = 0)
        {
            var item = OwnedItem(code);
            if (item != null)
            {
                item["num"] = (int)item["num"] + add;
            }
            return item == null ? 0 : (int)item["num"];
        }
    }
}
