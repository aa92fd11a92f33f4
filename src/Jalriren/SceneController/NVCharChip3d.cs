using UnityEngine;

namespace Jalriren.SceneController
{
    public class NVCharChip3d : MonoBehaviour
    {
        public enum AIState
        {
            Stay,
            Walk,
            Surprise
        }

        private const float SURPRISE_SEC = 1f;

        public AIState aiState;
        private float _stateTime;

        public void SetAIState(AIState a_state)
        {
            aiState = a_state;
            _stateTime = 0f;
        }

        private void Update()
        {
            _stateTime += Time.deltaTime;
            if (aiState == AIState.Surprise && _stateTime >= SURPRISE_SEC)
            {
                SetAIState(AIState.Stay);
            }
        }
    }
}
