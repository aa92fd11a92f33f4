/*
 * Moves a character on a plane with a timed state machine and mirrors it onto a 2D chip that Start
 * creates. Stay lasts 2 s; then the character turns 90° and walks forward for 1 s at 1 unit per
 * second. Surprise is set from outside through SetAIState and goes back to Stay after 1 s. Every
 * frame the chip receives the state name in lowercase as its animation command, along with the
 * current transform.
 */
using Jalriren.SwfMovieClip;
using Jalriren.VO;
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

        private const float STAY_SEC = 2f;
        private const float WALK_SEC = 1f;
        private const float SURPRISE_SEC = 1f;
        private const float WALK_SPEED = 1f;

        public GameObject chipPrefab;
        public Transform chipLayer;
        public Camera uiCamera;
        public MovieClipAsset chipAsset;
        public float baseHeight;
        public UnitVO unitVO;

        public AIState aiState;
        private float _stateTime;
        private NVCharChip2d _chip;

        private void Start()
        {
            _chip = Instantiate(chipPrefab, chipLayer).GetComponent<NVCharChip2d>();
            _chip.Initialize(this, unitVO, chipAsset, uiCamera, baseHeight);
        }

        public void SetAIState(AIState a_state)
        {
            aiState = a_state;
            _stateTime = 0f;
        }

        private void Update()
        {
            _stateTime += Time.deltaTime;
            var yaw = transform.localRotation.eulerAngles.y;
            if (aiState == AIState.Walk)
            {
                var rad = yaw * Mathf.PI / 180f;
                // Yaw becomes a forward vector in the XZ plane: at 0° the character moves along +Z
                // and at 90° along +X. Four Stay–Walk cycles therefore trace a square with sides
                // of about 1 unit.
                transform.localPosition += new Vector3(Mathf.Sin(rad), 0f, Mathf.Cos(rad)) * (WALK_SPEED * Time.deltaTime);
                if (_stateTime >= WALK_SEC)
                {
                    SetAIState(AIState.Stay);
                }
            }
            else if (aiState == AIState.Stay && _stateTime >= STAY_SEC)
            {
                transform.localRotation = Quaternion.Euler(0f, yaw + 90f, 0f);
                SetAIState(AIState.Walk);
            }
            else if (aiState == AIState.Surprise && _stateTime >= SURPRISE_SEC)
            {
                SetAIState(AIState.Stay);
            }
            _chip.SetAnimCommand(aiState.ToString().ToLower());
            _chip.UpdatePosture(transform);
        }
    }
}
