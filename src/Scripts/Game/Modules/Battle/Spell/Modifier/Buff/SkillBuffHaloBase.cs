/*
 * Provides the halo bookkeeping shared by subclasses. OnHaloSpawned builds a fresh map of affected
 * character buffs. It then calls Affect for every current character whose union key shares a bit
 * with the skill's affectUnion, and subscribes to character spawns so that later matching
 * characters are affected too. OnHaloDespawn only unsubscribes, so undoing each buff is left to
 * the subclass. Affect is empty here, and subclasses override it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Game
{
    /// <summary>
    /// 光圈buff基类.主要实现维护一个buff已经影响过的角色buff组件列表.
    /// </summary>
    public class SkillBuffHaloBase : SkillBaseAssist
    {
        /// <summary>
        /// 该光圈影响过所有该类型角色的buff信息
        /// </summary>
        public Dictionary<CharacterBuff, BuffOverlayInfo> alreadyAffectBuff;

        public void OnHaloSpawned()
        {
            alreadyAffectBuff = new Dictionary<CharacterBuff, BuffOverlayInfo>();
            foreach (var k in CharacterManager.allCharacters.Keys)
            {
                if ((k & skillBase.skillInfo.affectUnion) != 0)
                {
                    var list = CharacterManager.allCharacters[k];
                    foreach (var cc in list)
                    {
                        Affect(cc);
                    }
                }
            }
            Singleton<GameEvent>.Ins.OnCharacterSpawn += OnCharacterSpawn;
        }

        void OnCharacterSpawn(Type type, CharacterCom c)
        {
            if ((c.characterState.union & skillBase.skillInfo.affectUnion) != 0)
            {
                Affect(c);
            }
        }

        public void OnHaloDespawn()
        {
            Singleton<GameEvent>.Ins.OnCharacterSpawn -= OnCharacterSpawn;
        }

        public virtual void Affect(CharacterCom c)
        {

        }
    }
}
