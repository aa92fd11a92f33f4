// Stand-in for the game's server: the shop (friend list, limit expansions and AP recovery paid with power, power items, payment preparation).
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        private void ShopRoutes()
        {
            Route("/api/friend/list", r => new JsonObject { ["friends"] = state["friends"].DeepClone() });
            Route("/api/shop/buy", r =>
            {
                JsonNode info = state["game_info"];
                int code = r.Int("shop_code");
                if (r.Int("num") < 1 || r.Int("payment_type") != 3)
                {
                    throw new ServerError("この商品は購入できません。");
                }
                string key = code == (int)info["increase_unit_max_num_shop_code"] ? "unit" : code == (int)info["increase_friend_max_num_shop_code"] ? "friend" : throw new ServerError("この商品は購入できません。");
                JsonNode player = SpendPower(80 * r.Int("num"));
                player[key + "_max_num"] = (int)player[key + "_max_num"] + (int)info["increase_" + key + "_max_num_by_item"] * r.Int("num");
                return new JsonObject { ["payment_shop"] = new JsonObject { ["code"] = code }, ["player"] = player.DeepClone() };
            });
            Route("/api/shop/buy_ap", r =>
            {
                JsonNode player = SpendPower(100);
                player["ap"] = (int)player["max_ap"];
                return new JsonObject { ["player"] = player.DeepClone() };
            });
            Route("/api/payment/power_items", r => new JsonObject { ["power_items"] = state["power_items"].DeepClone() });
            Route("/api/payment/prepare", r =>
            {
                JsonNode item = state["power_items"].AsArray().FirstOrDefault(i => (int)i["code"] == r.Int("code"));
                JsonNode limit = state["payment"]["monthly_limits"][r["age_type"]];
                int status = item == null ? 2 : limit != null && (int)state["payment"]["monthly_total"] + (int)item["price"] > (int)limit ? 1 : 0;
                return new JsonObject { ["status"] = status };
            });
        }

        private JsonNode SpendPower(int power)
        {
            JsonNode player = state["player"];
            if ((int)player["power"] < power)
            {
                throw new ServerError("神力が足りません。");
            }
            player["power"] = (int)player["power"] - power;
            return player;
        }
    }
}
