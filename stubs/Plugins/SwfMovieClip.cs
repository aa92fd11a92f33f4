// Stand-in for the SWF movie-clip renderer: keeps the playing label and the mirroring, draws nothing.
using UnityEngine;

namespace Jalriren.SwfMovieClip
{
    public class MovieClipAsset : ScriptableObject
    {
    }

    public class ShikihimeMovieClip : MonoBehaviour
    {
        public string currentLabel;
        public bool reverse;

        public void Initialize(MovieClipAsset asset)
        {
        }

        public void GotoAndPlay(string label)
        {
            currentLabel = label;
        }
    }
}
