// Stand-in for the game's server: the requests made at start (game info, the player with units, polling).
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        private void StartRoutes()
        {
            Route("/api/game_info", r => new JsonObject
            {
                ["game_info"] = state["game_info"].DeepClone(),
                ["job_image_masters"] = state["job_image_masters"].DeepClone(),
                ["payment_campaigns"] = state["payment_campaigns"].DeepClone(),
                ["soul_item_masters"] = state["soul_item_masters"].DeepClone(),
                ["active_abilities"] = state["active_abilities"].DeepClone()
            });
            Route("/api/player", r => new JsonObject
            {
                ["player"] = state["player"].DeepClone(),
                ["units"] = state["units"].DeepClone()
            });
            Route("/api/player/polling", r => new JsonObject { ["player"] = state["player"].DeepClone() });
        }
    }
}
