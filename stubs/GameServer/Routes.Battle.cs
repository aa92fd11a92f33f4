// Stand-in for the game's server: battle start, finish, other players' units, the solo revive, and the realtime
// battle channel (commands posted in, messages fetched by polling; after the start the battle's timeline is pushed
// one message a poll, ending with the result and battle-finished).
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        private void BattleRoutes()
        {
            Route("/api/battle/start", r =>
            {
                int id = ((int?)state["battle"]?["id"] ?? 0) + 1;
                JsonNode b = state["battle"] = state["battles"][r["type"]].DeepClone();
                b["id"] = id;
                b["step"] = 0;
                b["synced"] = false;
                b["queue"] = new JsonArray();
                b["cmds"] = new JsonArray();
                JsonObject vo = new JsonObject
                {
                    ["partys"] = new JsonArray(BattlePlayer((int)state["player"]["id"]).DeepClone()),
                    ["enemy_unit_vos"] = b["enemies"].DeepClone(),
                    ["item_vos"] = state["items"].DeepClone()
                };
                foreach (string key in new[] { "id", "owner_id", "bgm_path", "field_name", "effect_paths", "started" })
                {
                    vo[key] = b[key].DeepClone();
                }
                return new JsonObject { ["battle"] = vo };
            });
            Route("/api/battle/finish", r => new JsonObject { ["battle_result"] = BattleResult() });
            Route("/api/battle/other_units", r => new JsonObject { ["unit_vos"] = BattlePlayer(r.Int("player_id"))["unit_vos"].DeepClone() });
            Route("/api/battle/revive", r =>
            {
                JsonNode player = SpendPower((int)state["game_info"]["solo_continue_power"]);
                foreach (JsonNode u in BattlePlayer((int)player["id"])["units"].AsArray())
                {
                    u["real_hp"] = u["max_hp"].DeepClone();
                }
                state["battle"]["timeline"] = state["battle"]["continue"].DeepClone();
                state["battle"]["step"] = 0;
                BattlePush("SyncAll", BattleSyncAll());
                return new JsonObject { ["player"] = player.DeepClone() };
            });
            Route("/api/battle/cmd", r =>
            {
                JsonNode b = state["battle"];
                string arg = r["arg"];
                b["cmds"].AsArray().Add(r["cmd"] + ":" + arg);
                if ((bool)b["closed"])
                {
                    return new JsonObject();
                }
                JsonNode me = BattlePlayer((int)state["player"]["id"]);
                bool ok;
                switch (r["cmd"])
                {
                    case "sync_all":
                        b["synced"] = true;
                        BattlePush("SyncAll", BattleSyncAll());
                        break;
                    case "start":
                        b["started"] = true;
                        break;
                    case "player_ids":
                        BattlePush("PlayerIds", new JsonArray(b["players"].AsArray().Select(p => p["player_id"].DeepClone()).ToArray()));
                        break;
                    case "sync_player":
                        foreach (string id in arg.Split(',', System.StringSplitOptions.RemoveEmptyEntries))
                        {
                            BattlePush("SyncPlayers", BattlePlayer(int.Parse(id)).DeepClone());
                        }
                        break;
                    case "auto_target":
                        JsonNode[] alive = b["enemies"].AsArray().Where(e => (int)e["real_hp"] > 0).ToArray();
                        int target = int.Parse(arg);
                        me["target_index"] = alive.Any(e => (int)e["battle_index"] == target) ? target : (int)alive[0]["battle_index"];
                        BattlePush("NextAutoTarget", new JsonObject { ["target_index"] = me["target_index"].DeepClone() });
                        break;
                    case "sortie":
                        ok = me["units"].AsArray().Any(u => (int)u["real_hp"] > 0);
                        me["standby"] = !ok;
                        BattlePush("SortieCmdResponse", new JsonObject { ["accept"] = ok });
                        break;
                    case "wait":
                        ok = me["standby"] == null || !(bool)me["standby"];
                        me["standby"] = true;
                        BattlePush("WaitCmdResponse", new JsonObject { ["accept"] = ok, ["message"] = "すでに待機中です" });
                        break;
                    case "ai":
                        me["ai"] = arg == "1";
                        break;
                }
                return new JsonObject();
            });
            Route("/api/battle/poll", r =>
            {
                JsonNode b = state["battle"];
                if (r.Int("battle_id") != (int)b["id"])
                {
                    return new JsonObject { ["messages"] = new JsonArray() };
                }
                JsonArray timeline = b["timeline"].AsArray();
                int step = (int)b["step"];
                if ((bool)b["started"] && (bool)b["synced"] && step <= timeline.Count + 1)
                {
                    b["step"] = step + 1;
                    if (step < timeline.Count)
                    {
                        BattleApply(timeline[step]);
                        b["queue"].AsArray().Add(timeline[step].DeepClone());
                    }
                    else
                    {
                        BattlePush(step == timeline.Count ? "BattleResult" : "BattleFinished", step == timeline.Count ? BattleResult() : null);
                    }
                }
                JsonNode queue = b["queue"];
                b["queue"] = new JsonArray();
                return new JsonObject { ["messages"] = queue };
            });
        }

        private JsonNode BattlePlayer(int id)
        {
            return state["battle"]["players"].AsArray().FirstOrDefault(p => (int)p["player_id"] == id);
        }

        private void BattlePush(string type, JsonNode body)
        {
            state["battle"]["queue"].AsArray().Add(new JsonObject { ["type"] = type, ["body"] = body });
        }

        private JsonArray BattleSyncAll()
        {
            JsonNode b = state["battle"];
            return new JsonArray(b["players"].AsArray().Select(p => p.DeepClone())
                .Append(new JsonObject { ["player_id"] = 0, ["units"] = b["enemies"].DeepClone() }).ToArray());
        }

        private JsonObject BattleResult()
        {
            bool won = state["battle"]["enemies"].AsArray().All(e => (int)e["real_hp"] <= 0);
            return new JsonObject { ["battle_result"] = won ? 1 : 2 };
        }

        private void BattleApply(JsonNode node)
        {
            if (node is JsonArray list)
            {
                list.ToList().ForEach(BattleApply);
            }
            if (!(node is JsonObject obj))
            {
                return;
            }
            if (obj["unit_type"] != null)
            {
                JsonNode b = state["battle"];
                JsonNode unit = b["players"].AsArray().SelectMany(p => p["units"].AsArray()).Concat(b["enemies"].AsArray())
                    .First(u => (int)u["unit_type"] == (int)obj["unit_type"] && (int)u["battle_index"] == (int)obj["battle_index"]);
                unit["real_hp"] = obj["real_hp"].DeepClone();
                unit["pos"] = obj["pos"].DeepClone();
            }
            obj.Select(p => p.Value).ToList().ForEach(BattleApply);
        }
    }
}
