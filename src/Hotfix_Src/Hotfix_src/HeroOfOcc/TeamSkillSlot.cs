/*
 * Skill slot that is unlocked as soon as it holds a real skill. InitData fills the index, info,
 * owner, effect parameters and damage type, and Spawn creates the skill object.
 */
using GameClient;
using System;
using UnityEngine;
namespace Game
{
    [Serializable]
    public class TeamSkillSlot : CharacterSkillSlot
    {
        public override void InitData(GameClient.SkillInfo skillInfo, int index, CharacterCom owner)
        {
            this.index = index;
            clientInfo = skillInfo;
            // A null owner leaves Owner unchanged.
            if (owner != null)
            {
                this.Owner = owner.characterSkill;
            }
            // For a null skill only the index, info and owner are set.
            if (!skillInfo.Data.IsNullSkill)
            {
                isPassive = !skillInfo.Data.Initiative;
                unlocked = true;
                if (unlocked && !isPassive)
                {
                    // Active skills start half charged, so a CD of 10 starts at 5.
                    currentCD = CD / 2;
                }

                args = new float?[skillInfo.GetEffectParamCount()];
                for (int paraIndex = 0; paraIndex < args.Length; paraIndex++)
                {
                    args[paraIndex] = skillInfo.GetEffectParam(paraIndex);
                }

                this.magicEarning = skillInfo.Data.MEarnings;
                this.physicsEarning = skillInfo.Data.PEarnings;
                if (physicsEarning != 0 && magicEarning != 0)
                {
                    Debug.LogError("技能:" + skillInfo.Data.Name + " 物理和魔法收益均不为0,！！！！！！请检查数值");
                }

                // Any skill without physical earning counts as magic, including one whose earnings
                // are both 0.
                if (physicsEarning == 0)
                {
                    isMagicDamage = true;
                }
                else
                {
                    isMagicDamage = false;
                }
                // Passive skills are switched on immediately.
                if (unlocked && isPassive)
                {
                    isActive = true;
                }
            }
        }

        public virtual SkillBase Spawn()
        {
            return SkillBase.SpawnSkill(skillObject, skillInfo, false);
        }
    }
}
