/*
 * Plays an effect by cloning and activating a prefab. It then waits a fixed two seconds on
 * App.Instance before optionally destroying the clone and calling the completion action, which
 * must not be null.
 */
using System;
using System.Collections;
using Jalriren.Core;
using UnityEngine;

namespace Jalriren.Effect
{
    public static class EffectManager
    {
        /// <summary>
        /// Every effect is timed by this value, not by its own length.
        /// </summary>
        private const float EFFECT_SEC = 2f;

        public static void PlayEffect(GameObject a_prefab, Action a_onComplete, bool a_destroyOnComplete)
        {
            GameObject effect = UnityEngine.Object.Instantiate(a_prefab);
            effect.SetActive(true);
            App.Instance.StartCoroutine(WaitEffect(effect, a_onComplete, a_destroyOnComplete));
        }

        private static IEnumerator WaitEffect(GameObject a_effect, Action a_onComplete, bool a_destroyOnComplete)
        {
            yield return new WaitForSeconds(EFFECT_SEC);
            if (a_destroyOnComplete)
            {
                UnityEngine.Object.Destroy(a_effect);
            }
            a_onComplete();
        }
    }
}
