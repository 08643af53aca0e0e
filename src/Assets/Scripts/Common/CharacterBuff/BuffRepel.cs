/*
 * Timed knock-back state that starts the base timer and stores the speed and direction. This class
 * itself only stores them; it does not move the character.
 */
using UnityEngine;

namespace Game {
    public class BuffRepel : BuffBase {
        public Vector3 direction ;
        public float speed;

        public static void Repel(CharacterCom character, float time, float speed, Vector3 dir) {
            character.characterBuff.buffRepel.Start(time, speed, dir);
        }

        public void Start(float time, float speed, Vector3 direction) {
            TrueStart(time, speed, direction);
        }

        /// <summary>
        /// Not an overlay buff, so a new call overwrites the previous speed and direction rather
        /// than stacking with them.
        /// </summary>
        public void TrueStart(float time, float speed, Vector3 direction) {
            this.Start(time);
            this.speed = speed;
            this.direction = direction;
        }
    }
}
