/*
 * Damage-over-time buff. Each call creates a new instance and adds it to the character's
 * buffHoldDamages list. Every interval seconds it deals the CalcDamage result divided by separate,
 * and a debuff dispel stops it.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 持续伤害：每隔 interval 秒造成一次伤害，每次为公式伤害除以 separate；可被驱散
    /// </summary>
    public class BuffHoldDamage : BuffBaseWithEffect
    {
        public CharacterCom user;
        public float power;
        public float interval;
        public bool isMagic;
        public float earning;
        public int separate;

        private float intervalTimer;

        public static void HoldDamage(CharacterCom character, CharacterCom user, float power, float interval, float time,
            bool isMagic, float earning, int separate, string effectObject)
        {
            BuffHoldDamage buff = new BuffHoldDamage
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
            character.characterBuff.buffHoldDamages.Add(buff);
        }

        public override void UpdateWhenAffect()
        {
            // The leftover time carries into the next tick. At most one tick fires per frame, even
            // when deltaTime exceeds interval.
            intervalTimer += Time.deltaTime;
            if (intervalTimer >= interval)
            {
                intervalTimer -= interval;
                // With no user, the tick is skipped but the timer still advances.
                if (user != null)
                {
                    float damage = GameFormula.CalcDamage(user, earning, power, character, isMagic) / separate;
                    character.characterHealth.Damage(damage, isMagic, false, user.characterHealth, false);
                }
            }
        }

        public override void OnRemoveDebuff()
        {
            Stop();
        }
    }
}
