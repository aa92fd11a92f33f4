using Jalriren.Core;
using UnityEngine;

namespace Jalriren.Sound
{
    public class SEContainer : MonoBehaviour
    {
        public int playCount;

        public void PlaySE()
        {
            playCount++;
            SoundManager.Instance.sePlayer.Play(name);
        }
    }
}
