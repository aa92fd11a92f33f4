// The example host: starts the game as the Unity player would and takes typed commands on standard input:
// open NAME, click NAME, wait SECONDS, show, quit.
using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The first argument, if given, is the data path. Otherwise data.json next to the
            // program is used.
            Host.Start(args.Length > 0 ? args[0] : Host.DefaultDataPath());
            Console.WriteLine("ready: open NAME, click NAME, wait SECONDS, show, quit");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Splits at the first space only, so names may contain spaces: "click Buy now"
                // gives the command "click" and the name "Buy now".
                var parts = line.Trim().Split(new[] { ' ' }, 2);
                var arg = parts.Length > 1 ? parts[1].Trim() : "";
                // A failing command prints its message and the loop goes on. An inner exception is
                // preferred because reflection calls such as Open's Load wrap the real error.
                try
                {
                    switch (parts[0])
                    {
                        case "open":
                            Host.Open(arg);
                            break;
                        case "click":
                            if (!Host.Click(arg))
                            {
                                Console.WriteLine("no active button " + arg);
                            }
                            break;
                        case "wait":
                            // Parses with the invariant culture, so "0.5" means half a second
                            // under any locale.
                            EngineLoop.RunFor(float.Parse(arg, CultureInfo.InvariantCulture));
                            break;
                        case "show":
                            Console.Write(Host.Show());
                            break;
                        case "quit":
                            Host.server.Stop();
                            return;
                        // A blank line yields an empty command and is ignored.
                        case "":
                            break;
                        default:
                            Console.WriteLine("unknown command " + parts[0]);
                            break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                }
            }
            // Reaching the end of input also stops the server, just as quit does.
            Host.server.Stop();
        }
    }
}
