/*
 * Timed dash state that stores a speed, a direction and a target point. It overrides Update to
 * stop early once the character is within one unit of that point. While active, Update calls
 * UpdateWhenAffect every frame and advances the timer against time.
 */
using UnityEngine;

namespace Game {
    public class BuffSprint : BuffBase {
        public Vector3 wallPos;
        public float speed;
        public Vector3 direction;

        public static void Sprint(CharacterCom character, float speed, Vector3 dir, Vector3 targetPos, float time) {
            character.characterBuff.buffSprint.Start(speed, dir, targetPos, time);
        }

        public void Start(float speed, Vector3 direction, Vector3 targetPos, float time) {
            TrueStart(speed, direction, targetPos, time);
        }

        public void TrueStart(float speed, Vector3 direction, Vector3 targetPos, float time)
        {
            this.Start(time);
            this.speed = speed;
            this.direction = direction;
            this.wallPos = targetPos;
        }

        public override void Update()
        {
            if (isAffect)
            {
                // After Stop here, the rest of this frame still runs UpdateWhenAffect and the
                // timer check below.
                if(Vector3.Distance(character.transform.position,wallPos) < 1)
                {
                    Stop();
                }
                UpdateWhenAffect();

                // timer grows by the frame time. With time 0.5 at 60 fps, timer first exceeds 0.5
                // on the 31st frame.
                timer += Time.deltaTime;
                if (timer > time)
                {
                    time = 0;
                    Stop();
                }
            }
        }
    }
}
