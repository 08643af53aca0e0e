using System;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// 战斗事件中心：角色出生、死亡、受伤与技能预处理
    /// </summary>
    public class GameEvent : Singleton<GameEvent>
    {
        /// <summary>
        /// 角色出生(角色类型, 角色)
        /// </summary>
        public Action<Type, CharacterCom> OnCharacterSpawn = delegate { };

        /// <summary>
        /// 角色死亡(角色类型, 角色, 凶手)
        /// </summary>
        public Action<Type, CharacterCom, CharacterCom> OnCharacterDead = delegate { };

        /// <summary>
        /// 角色受伤(凶手, 受害者, 伤害, 暴击, 魔法, 直接伤害, 自定义参数)
        /// </summary>
        public Action<CharacterCom, CharacterCom, float, bool, bool, bool, Dictionary<string, object>> onCharacterHurt = delegate { };

        /// <summary>
        /// 技能预处理(施法者, 使用信息, 技能槽)
        /// </summary>
        public Action<CharacterSkill, SkillUseInfo, CharacterSkillSlot> OnSkillPrepare = delegate { };
    }
}
