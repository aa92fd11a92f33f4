/*
 * Projects a world position into UI pixels relative to the camera, putting both depth and height
 * on the vertical axis. Initialize must run before Calculate2D.
 */
using UnityEngine;

namespace Jalriren.SceneController
{
    public class NVObject2d : MonoBehaviour
    {
        private const float PIXELS_PER_UNIT = 100f;

        protected Camera _uiCamera;
        protected float _baseHeight;

        public void Initialize(Camera uiCamera, float baseHeight)
        {
            _uiCamera = uiCamera;
            _baseHeight = baseHeight;
        }

        protected Vector3 Calculate2D(Vector3 a_position)
        {
            var p = a_position - _uiCamera.transform.position;
            // For example, an offset of (1, 0, 2) gives (100, 200 + _baseHeight, 0).
            return new Vector3(p.x * PIXELS_PER_UNIT, (p.z + p.y) * PIXELS_PER_UNIT + _baseHeight, 0f);
        }
    }
}
