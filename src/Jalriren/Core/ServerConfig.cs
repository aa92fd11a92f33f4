/*
 * Reads settings.json from the base directory once, on first access. apiHost is the URL prefix for
 * every proxy request and battle poll.
 */
using LitJson;
using System;
using System.IO;

namespace Jalriren.Core
{
    public class ServerConfig
    {
        private static ServerConfig _instance;

        public string apiHost;
        public string siteHost;

        public static ServerConfig Instance
        {
            get
            {
                if (_instance == null)
                    _instance = JsonMapper.ToObject<ServerConfig>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));
                return _instance;
            }
        }
    }
}
