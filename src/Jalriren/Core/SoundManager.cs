using Jalriren.Sound;

namespace Jalriren.Core
{
    public class SoundManager
    {
        public static readonly SoundManager Instance = new SoundManager();

        public BGMPlayer bgmPlayer = new BGMPlayer();
        public SEPlayer sePlayer = new SEPlayer();

        public void PlayBGM(string name)
        {
            bgmPlayer.Play(name);
        }
    }
}
