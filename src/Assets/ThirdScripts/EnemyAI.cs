/*
 * Adds retaliation to AIBase: a hit from a living enemy makes an idle character with no target
 * attack the one who hit it.
 */
namespace Game
{
    /// <summary>
    /// 敌人AI：自动释放技能，空闲时被打会反击凶手
    /// </summary>
    public class EnemyAI : AIBase
    {
        public EnemyAI(CharacterAI ai) : base(ai)
        {
        }

        public override void OnHurt(float damage, CharacterCom murderer)
        {
            if (murderer == null || !murderer.characterHealth.isAlive)
            {
                return;
            }
            CharacterAttack attack = characterAi.characterAttack;
            // All three conditions must hold, so hits from allies, or hits taken in any non-Idle
            // state, leave the current behaviour alone.
            if (attack.attackTarget == null && characterAi.characterState.IsCurrentState(CharacterFSM.State.Idle)
                && CharacterUtility.IsEnemy(characterAi, murderer))
            {
                attack.AttackTarget(murderer);
                characterAi.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, murderer.transform.position);
            }
        }
    }
}
