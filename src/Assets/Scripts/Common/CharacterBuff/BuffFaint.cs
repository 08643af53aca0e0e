/*
 * Stun buff. Starting it sends Faint to the character's state machine. Stopping it sends
 * Faint_over only if the stun was active, the character is alive and the state is not held.
 * Dispelling a debuff stops it.
 */
namespace Game
{
    /// <summary>
    /// 晕眩：生效时角色进入晕眩状态，结束时恢复(被hold住时保持)
    /// </summary>
    public class BuffFaint : BuffBaseWithEffect
    {
        public static void Faint(CharacterCom character, float time, string effectObject)
        {
            character.characterBuff.buffFaint.TrueStart(time, effectObject);
        }

        public void TrueStart(float time, string effect)
        {
            Start(time, effect);
            character.characterState.ProcessEvent(CharacterFSM.Event.Faint);
        }

        public override void Stop()
        {
            // isAffect is captured before base.Stop clears it. A second Stop call, or a Stop on an
            // idle buff, therefore sends no extra Faint_over.
            bool wasAffect = isAffect;
            base.Stop();
            if (wasAffect && character.characterHealth.isAlive && !character.characterState.isHoldState)
            {
                character.characterState.ProcessEvent(CharacterFSM.Event.Faint_over);
            }
        }

        public override void OnRemoveDebuff()
        {
            Stop();
        }
    }
}
