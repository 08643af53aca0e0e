/*
 * Restarts the character's single no-heal buff with a new time and effect. A debuff dispel stops
 * it outright.
 */
namespace Game
{
    /// <summary>
    /// 禁疗：生效期间角色无法被治疗
    /// </summary>
    public class BuffImmunityCure : BuffBaseWithEffect
    {
        public static void ImmunityCure(CharacterCom character, float time, string effectObject)
        {
            character.characterBuff.BuffImmunityCure.Start(time, effectObject);
        }

        public override void OnRemoveDebuff()
        {
            Stop();
        }
    }
}
