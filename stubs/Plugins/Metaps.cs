// Stand-in for the Metaps analytics SDK behind App.Instance.metaps: prints and keeps what it is asked to record.
using System;
using System.Collections.Generic;

namespace MetapsPlugin
{
    public class Metaps
    {
        public List<string> records = new List<string>();

        public void UsePower(string name, int power)
        {
            Console.WriteLine("[metaps] UsePower " + name + " " + power);
            records.Add(name + ":" + power);
        }
    }
}
