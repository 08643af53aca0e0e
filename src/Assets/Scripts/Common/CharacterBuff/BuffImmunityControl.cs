/*
 * Restarts the character's single control-immunity buff, then stops any stun. BuffFaint.Stop sends
 * Faint_over only if a stun was actually active.
 */
namespace Game
{
    /// <summary>
    /// 免疫控制：生效期间控制类技能跳过该角色，开始时解除晕眩
    /// </summary>
    public class BuffImmunityControl : BuffBaseWithEffect
    {
        public static void ImmunityControl(CharacterCom character, float time, string effectObject)
        {
            BuffImmunityControl buff = character.characterBuff.BuffImmunityControl;
            buff.Start(time, effectObject);
            character.characterBuff.buffFaint.Stop();
        }
    }
}
