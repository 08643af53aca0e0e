/*
 * Clears the skill's ignored-rigidbody collection once, a fixed delay after each spawn; every
 * spawn event resets the timer, so a pooled skill repeats the clear.
 */
using UnityEngine;

namespace Game
{
    public class SkillClearAffecedRigidbodyDelay : SkillBaseAssist
    {
        public float delay;

        float timer;

        void Awake()
        {
            skillBase.doSkillSpawned += skillBase_doSkillSpawned;
        }

        void skillBase_doSkillSpawned()
        {
            timer = 0;
        }

        void Update()
        {
            // Guarding on timer below delay makes the clear happen once per spawn; a delay of zero
            // or less never clears.
            if (timer < delay)
            {
                timer += Time.deltaTime;

                if (timer >= delay)
                {
                    skillBase.rigidbodyIgnored.Clear();
                }
            }
        }
    }
}
