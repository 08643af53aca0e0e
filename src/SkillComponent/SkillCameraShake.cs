using UnityEngine;
using HeavyDutyInspector;

namespace Game
{
    public class SkillCameraShake : SkillBaseAssist
    {
        public bool delay;
        [HideConditional("delay", true)] public float delayTime;
        float timer;

        public bool atSpawned = false;                   // Starts camera shake as soon as the Gameobject is created
        public int numberOfShakes = 4;                   // Total number of shakes e.g. angle amount, position amount
        public Vector3 shakeAmount = new Vector3(0.2f, 0.2f, 0.2f); // The amount to shake this frame
        public Vector3 rotationAmount = new Vector3(0, 0, 0);   // Amount to rotate camera this frame

        public float distance = .25f;      // The amount in total the camera can reach from the original position set to 0 to not affect the camera position and only rotate in place
        public float speed = 50.0f;         // How quickly to get to new shake position
        public float decay = 0.2f;          // How quickly to get to zero
        public bool multiplyByTimeScale = true; // Should the value be multiplied by the timescale, this allows for slow motion shaking if needed
        private bool alreadyDelayed = false;

        void Awake()
        {
            // Without a skillBase only the delayed shake can run.
            if (skillBase != null)
            {
                skillBase.doSkillSpawned += OnSkillSpawned;
            }
        }

        void OnEnable()
        {
            // Re-arms the delayed shake on each activation.
            alreadyDelayed = false;
        }

        void OnSkillSpawned()
        {
            // Re-arms the delayed shake on each spawn, since a spawn may happen without a fresh
            // enable.
            alreadyDelayed = false;

            if (atSpawned)
            {
                // The immediate shake does not depend on delay, so with both set the camera shakes
                // twice.
                ThinksquirrelSoftware.Utilities.CameraShake.Shake(numberOfShakes, shakeAmount, rotationAmount, distance, speed, decay, 1.0f, multiplyByTimeScale, null);
            }
        }

        void Update()
        {
            // The delayed shake fires once per enable or spawn, after delayTime seconds.
            if (delay && !alreadyDelayed)
            {
                timer += Time.deltaTime;
                if (timer >= delayTime)
                {
                    // Zeroed on firing so the next cycle counts from the start.
                    timer = 0;
                    ThinksquirrelSoftware.Utilities.CameraShake.Shake(numberOfShakes, shakeAmount, rotationAmount, distance, speed, decay, 1.0f, multiplyByTimeScale, null);
                    alreadyDelayed = true;
                }
            }
        }
    }
}
