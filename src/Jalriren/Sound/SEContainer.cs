/*
 * Plays the sound effect whose name is this GameObject's name.
 */
using Jalriren.Core;
using UnityEngine;

namespace Jalriren.Sound
{
    public class SEContainer : MonoBehaviour
    {
        public void PlaySE()
        {
            SoundManager.Instance.sePlayer.Play(name);
        }
    }
}
