/*
 * Holds the music and effect players; nothing here creates Instance, and App.Awake assigns it.
 */
using Jalriren.Sound;

namespace Jalriren.Core
{
    public class SoundManager
    {
        public static SoundManager Instance;

        public BGMPlayer bgmPlayer = new BGMPlayer();
        public SEPlayer sePlayer = new SEPlayer();

        public void PlayBGM(string name)
        {
            bgmPlayer.Play(name);
        }
    }
}
