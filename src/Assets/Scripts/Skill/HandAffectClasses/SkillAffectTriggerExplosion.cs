/*
 * When the skill applies affectIndex_reg to a character, spawns the hit effect, applies
 * affectIndex_invoke to each affect-union character within radius of this object, and may despawn
 * the skill.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// 范围存活目标对其产生伤害
    /// </summary>
    public class SkillAffectTriggerExplosion : SkillBaseAssist
    {
        [Tooltip("伤害触发后是否回收技能")]
        public bool despawnAfterTrigger = false;
        /// <summary>
        /// Limits the burst to once per enable; OnEnable clears it so a reused object can explode
        /// again.
        /// </summary>
        bool alreadyExplosion;
        [Tooltip("打击效果是否位于目标身上，否则位于伤害触发点")]
        public bool hitEffectOnTarget = false;

        [Tooltip("爆炸半径")]
        public float radius = 5;

        public SkillAffectIndex affectIndex_reg;
        public SkillAffectIndex affectIndex_invoke;


        void OnEnable()
        {
            alreadyExplosion = false;
        }
        
        private void Awake()
        {
            skillBase.doSkillAffectDic[affectIndex_reg] += HandledoSkillAffect;
        }

        private void HandledoSkillAffect(CharacterCom other)
        {
            if (alreadyExplosion)
            {
                return;
            }
            Explosion(other);
        }

        void Explosion(CharacterCom c)
        {
            // Set before the Affect loop so any call back into HandledoSkillAffect during the loop
            // returns early instead of exploding again.
            alreadyExplosion = true;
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

            // The sphere is centred on this object, not the hit character, and characters are not
            // filtered by being alive.
            Dictionary<CharacterUnion, List<CharacterCom>> charaDic = CharacterManager.OverlapSphere(transform.position, radius, skillBase.skillInfo.affectUnion);

            foreach (List<CharacterCom> charaList in charaDic.Values)
            {
                foreach (CharacterCom item in charaList)
                {
                    skillBase.Affect(affectIndex_invoke, item, false);
                }
            }


            if (despawnAfterTrigger)
                skillBase.Despawn();
        }

    }
}
