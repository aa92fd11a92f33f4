/*
 * Scales an object up from zero over 0.3 s with a slight overshoot. StartAnimation resets the
 * animation and Update advances it.
 */
using UnityEngine;

namespace Jalriren.UI
{
    public class BalloonMove : MonoBehaviour
    {
        private const float DURATION = 0.3f;

        private float _time;

        public bool isPlaying { get; private set; }

        public void StartAnimation()
        {
            _time = 0f;
            isPlaying = true;
            transform.localScale = Vector3.zero;
        }

        void Update()
        {
            if (!isPlaying)
            {
                return;
            }
            _time += Time.deltaTime;
            isPlaying = _time < DURATION;
            var t = isPlaying ? _time / DURATION : 1f;
            // At t = 0.5 the scale is about 0.81, near t = 0.9 it is about 1.02, and the last
            // frame forces t = 1, which gives exactly 1.
            var scale = Mathf.Sin(t * Mathf.PI * 0.5f) + Mathf.Sin(t * Mathf.PI) * 0.1f;
            transform.localScale = new Vector3(scale, scale, 1f);
        }
    }
}
