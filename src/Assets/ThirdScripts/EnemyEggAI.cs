/*
 * Passive AI: the constructor switches off auto targeting and attacking, the skill list always
 * stays empty, a hit makes the character run away, and each idle end picks a random nearby spot.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 彩蛋敌人AI：不攻击，被打时逃离凶手，空闲时四处游荡
    /// </summary>
    public class EnemyEggAI : AIBase
    {
        public float fleeDistance = 6f;
        public float wanderRadius = 4f;

        public EnemyEggAI(CharacterAI ai) : base(ai)
        {
            ai.characterAttack.AutoFindTarget = false;
            ai.characterAttack.StopAttack();
        }

        public override void UpdateUseableSkill()
        {
            useableSkills.Clear();
        }

        public override void OnHurt(float damage, CharacterCom murderer)
        {
            if (murderer == null || !characterAi.characterHealth.isAlive)
            {
                return;
            }
            Vector3 away = characterAi.transform.position - murderer.transform.position;
            away.y = 0;
            // If the attacker is within 0.1 units horizontally, the facing direction is used
            // instead, so normalizing never gets a zero vector.
            if (away.sqrMagnitude < 0.01f)
            {
                away = characterAi.transform.forward;
            }
            // E.g. standing at the origin and hit from (3, 5, 4): away is (-3, 0, -4), length 5,
            // so the character runs to (-3.6, 0, -4.8).
            Vector3 target = characterAi.transform.position + away.normalized * fleeDistance;
            characterAi.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, target);
        }

        public override void OnIdleEnd()
        {
            Vector2 r = Random.insideUnitCircle * wanderRadius;
            Vector3 target = characterAi.transform.position + new Vector3(r.x, 0, r.y);
            characterAi.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, target);
        }
    }
}
