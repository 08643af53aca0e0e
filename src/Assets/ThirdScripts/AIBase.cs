/*
 * Shared per-character AI: each Update casts the first ready skill from a cached slot list while
 * the character is attacking a living target, and the end of an idle animation sends it toward the
 * nearest enemy when auto pathing is on. The cached list is rebuilt only by UpdateUseableSkill, so
 * that method must be called after the slots or AutoUseSkill change. Subclasses override OnHurt,
 * OnIdleEnd and UpdateUseableSkill to change how the character reacts.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 角色AI基础：战斗中自动释放可用的主动技能，空闲时按需自动寻找敌人
    /// </summary>
    public class AIBase
    {
        protected CharacterAI characterAi;

        /// <summary>
        /// AI 可以自动释放的技能槽序号
        /// </summary>
        protected List<int> useableSkills = new List<int>();

        public AIBase(CharacterAI ai)
        {
            characterAi = ai;
        }

        /// <summary>
        /// 重新统计可自动释放的技能：非被动，且不归玩家操控(玩家开启自动技能时也包括玩家的)
        /// </summary>
        public virtual void UpdateUseableSkill()
        {
            useableSkills.Clear();
            List<CharacterSkillSlot> slots = characterAi.characterSkill.skillSlots;
            if (slots == null)
            {
                return;
            }
            // Slot indices are kept, not the slots themselves; e.g. slots [passive, AI-owned,
            // player-owned] give [1] normally and [1, 2] with AutoUseSkill on.
            for (int i = 0; i < slots.Count; i++)
            {
                CharacterSkillSlot slot = slots[i];
                if (slot.isPassive)
                {
                    continue;
                }
                if (!slot.controlByPlayer || characterAi.AutoUseSkill)
                {
                    useableSkills.Add(i);
                }
            }
        }

        public virtual void Update()
        {
            if (characterAi == null || !characterAi.characterHealth.isAlive)
            {
                return;
            }
            TryUseSkill();
        }

        /// <summary>
        /// 正在攻击时，对攻击目标释放第一个冷却完毕的技能
        /// </summary>
        protected bool TryUseSkill()
        {
            if (!characterAi.characterState.IsCurrentState(CharacterFSM.State.Attack))
            {
                return false;
            }
            CharacterCom target = characterAi.characterAttack.attackTarget;
            if (target == null || !target.characterHealth.isAlive)
            {
                return false;
            }
            List<CharacterSkillSlot> slots = characterAi.characterSkill.skillSlots;
            // The order of useableSkills is the priority: the first usable slot with a loaded
            // skill wins, and at most one skill is cast per call.
            foreach (int i in useableSkills)
            {
                // The bound check guards against the slot list having shrunk since the indices
                // were cached.
                if (i < slots.Count && slots[i].Useable && slots[i].skillObject != null)
                {
                    // The skill is aimed at the target's current position.
                    characterAi.characterSkill.UseSkill(i, target.transform.position, true, null, null);
                    return true;
                }
            }
            return false;
        }

        public virtual void OnHurt(float damage, CharacterCom murderer)
        {
        }

        public virtual void OnFindTarget(CharacterCom target)
        {
            // Lets a fresh target be hit at once instead of waiting for the next Update.
            TryUseSkill();
        }

        /// <summary>
        /// 空闲动画结束：自动寻路时跑向最近的敌人
        /// </summary>
        public virtual void OnIdleEnd()
        {
            if (characterAi.AutoFindPath)
            {
                RunToNearestEnemy();
            }
        }

        protected bool RunToNearestEnemy()
        {
            CharacterCom enemy = CharacterManager.FindNearstEneny(characterAi);
            if (enemy == null)
            {
                return false;
            }
            characterAi.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, enemy.transform.position);
            return true;
        }

        public virtual void Dispose()
        {
            useableSkills.Clear();
        }
    }
}
