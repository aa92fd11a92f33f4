/*
 * Records sound effect names in the order they are played, duplicates included; FadeOutAll empties
 * the whole list at once.
 */
using System.Collections.Generic;

namespace Jalriren.Sound
{
    public class SEPlayer
    {
        public readonly List<string> playingSENames = new List<string>();

        public void Play(string name)
        {
            playingSENames.Add(name);
        }

        public void FadeOutAll(float time)
        {
            playingSENames.Clear();
        }
    }
}
