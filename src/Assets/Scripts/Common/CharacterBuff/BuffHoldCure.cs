/*
 * Heal-over-time buff. Each call creates a new instance and adds it to the character's
 * buffHoldCures list, so several can run at once. Every interval seconds it heals the CalcCure
 * result divided by separate.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 持续治疗：每隔 interval 秒治疗一次，每次为公式治疗量除以 separate
    /// </summary>
    public class BuffHoldCure : BuffBaseWithEffect
    {
        public CharacterCom user;
        public float power;
        public float interval;
        public bool isMagic;
        public float earning;
        public int separate;

        private float intervalTimer;

        public static void HoldCure(CharacterCom character, CharacterCom user, float power, float interval, float time,
            bool isMagic, float earning, int separate, string effectObject)
        {
            BuffHoldCure buff = new BuffHoldCure
            {
                character = character,
                user = user,
                power = power,
                interval = interval,
                isMagic = isMagic,
                earning = earning,
                separate = Mathf.Max(1, separate)
            };
            buff.Start(time, effectObject);
            character.characterBuff.buffHoldCures.Add(buff);
        }

        public override void UpdateWhenAffect()
        {
            // The leftover time carries over. With interval 1 and frames of 0.3s, ticks fire at
            // 1.2s (0.2 kept) and 2.1s (0.1 kept). At most one tick happens per frame, even when
            // deltaTime exceeds interval.
            intervalTimer += Time.deltaTime;
            if (intervalTimer >= interval)
            {
                intervalTimer -= interval;
                // With no user, the tick is skipped but the timer still advances.
                if (user != null)
                {
                    float cure = GameFormula.CalcCure(user, earning, power, character, isMagic) / separate;
                    character.characterHealth.Cure(cure, user.characterHealth);
                }
            }
        }
    }
}
