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
            return new Vector3(a_position.x * PIXELS_PER_UNIT, (a_position.z + a_position.y) * PIXELS_PER_UNIT + _baseHeight, 0f);
        }
    }
}
