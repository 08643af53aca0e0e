/*
 * Applies an affect to characters the skill collides with, optionally only its own target, then
 * may despawn the skill and spawn its hit effect on the hit character or at this object.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 碰撞存活目标对其产生伤害
    /// </summary>
    public class SkillAffectTriggerAlive : SkillBaseAssist
    {
        public SkillAffectIndex affectIndex;
        [Tooltip("是否只伤害目标单位，通常用于普通攻击，碰撞到其他目标将忽略")]
        public bool onlyAffectTarget = false;
        [Tooltip("打击效果是否位于目标身上，否则位于伤害触发点")]
        public bool hitEffectOnTarget = false;
        [Tooltip("触发后是否回收技能")]
        public bool despawnAfterAffect = false;

        private void Awake()
        {
            skillBase.doSkillTriggerCharacter += skillBase_doSkillTriggerEnemy;
        }

        private void skillBase_doSkillTriggerEnemy(CharacterCom c)
        {
            // Ignores trigger events that arrive while this object is inactive.
            if (!gameObject.activeSelf) return;

            if (onlyAffectTarget && c.gameObject != skillBase.skillInfo.target.gameObject) return;
            // Only the affect depends on being alive; despawn and the hit effect still run for a
            // dead character.
            if (c.characterHealth.isAlive) skillBase.Affect(affectIndex, c, false);

            if (despawnAfterAffect)
                skillBase.Despawn();

            if (skillBase.hitEffect)
            {
                if (hitEffectOnTarget)
                {
                    Pool.SpawnEffect(skillBase.hitEffect, c.transform.HigherPosition(1.2f));
                }
                else
                {
                    Pool.SpawnEffect(skillBase.hitEffect, gameObject.transform.position);
                }
            }
        }

    }
}
