/*
 * Tracks the name of the background music that is playing; an empty string means none.
 */
namespace Jalriren.Sound
{
    public class BGMPlayer
    {
        public string playingBGMName { get; private set; }

        public BGMPlayer()
        {
            playingBGMName = string.Empty;
        }

        public void Play(string name)
        {
            playingBGMName = name;
        }

        public bool IsPlaying(string name)
        {
            return playingBGMName == name;
        }

        /// <summary>
        /// Clears the playing name at once, but only when name matches it; a different name leaves
        /// the state unchanged.
        /// </summary>
        public void FadeOut(string name, float time)
        {
            if (IsPlaying(name))
            {
                StopAll();
            }
        }

        public void StopAll()
        {
            playingBGMName = string.Empty;
        }
    }
}
