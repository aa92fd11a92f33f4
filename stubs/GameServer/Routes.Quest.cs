// Stand-in for the game's server: event and NPC quests; accept, cancel and complete (rewards, item limit, optional story).
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        private void QuestRoutes()
        {
            Route("/api/quest/event", r =>
            {
                var ev = state["event_quest"].DeepClone();
                var item = OwnedItem((int)ev["event_item_code"]);
                ev["event_item_vo"] = item.DeepClone();
                ev["event_item_num"] = item["num"].DeepClone();
                ev["quest_list"] = QuestList((int)ev["npc_code"]);
                return new JsonObject { ["event_quest"] = ev };
            });
            Route("/api/quest/list", r => new JsonObject { ["quests"] = QuestList(r.Int("npc_code")) });
            Route("/api/quest/accept", r =>
            {
                var quest = QuestFind(r.Int("quest_id"), 0);
                quest["status"] = 1;
                return new JsonObject { ["quests"] = QuestList(r.Int("npc_code")), ["story"] = quest["accept_story"]?.DeepClone() };
            });
            Route("/api/quest/cancel", r =>
            {
                var quest = QuestFind(r.Int("quest_id"), 1);
                quest["status"] = 0;
                return new JsonObject { ["quests"] = QuestList((int)quest["npc_code"]) };
            });
            Route("/api/quest/complete", r =>
            {
                var quest = QuestFind(r.Int("quest_id"), 2);
                var rewards = new[] { ("reward_item_code", "reward_item_count"), ("reward_soul_code", "reward_soul_num") }
                    .Where(k => (int?)quest[k.Item2] > 0)
                    .Select(k => (item: OwnedItem((int)quest[k.Item1]), num: (int)quest[k.Item2])).ToList();
                if (rewards.Any(x => (int)x.item["num"] + x.num > (int)x.item["limit_quantity"]))
                {
                    throw new ServerError("所持数の上限を超えるため、報酬を受け取れません");
                }
                foreach (var x in rewards)
                {
                    x.item["num"] = (int)x.item["num"] + x.num;
                    x.item["total_num"] = (int)x.item["num"];
                }
                var player = state["player"];
                foreach (var key in new[] { "power", "money", "exp" })
                {
                    player[key] = ((int?)player[key] ?? 0) + ((int?)quest["reward_" + key] ?? 0);
                }
                quest["status"] = 3;
                return new JsonObject
                {
                    ["story"] = quest["complete_story"]?.DeepClone(),
                    ["result"] = new JsonObject { ["exp"] = (int?)quest["reward_exp"] ?? 0 },
                    ["player"] = player.DeepClone()
                };
            });
        }

        private JsonArray QuestList(int npcCode)
        {
            return new JsonArray(state["quests"].AsArray()
                .Where(q => (int)q["npc_code"] == npcCode && (int)q["status"] < 3).Select(q => q.DeepClone()).ToArray());
        }

        private JsonNode QuestFind(int id, int status)
        {
            var quest = state["quests"].AsArray().First(q => (int)q["id"] == id);
            if ((int)quest["status"] != status)
            {
                throw new ServerError("この試練は現在その操作ができません");
            }
            return quest;
        }
    }
}
