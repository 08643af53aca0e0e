/*
 * Serializable holder of NGUI widget references for one arena team panel: arrays of active-state
 * objects, colliders, icons, frames, level labels and HP bars, plus single name, level and
 * team-skill widgets. It has no logic of its own.
 */
using UnityEngine;

namespace UI
{
    [System.Serializable]
    public class UIArenaTeam
    {
        public GameObject[] goActive;            // 玩家是否在线激活状态
        public BoxCollider[] colButton;
        public UISprite[] sprIcon;               // 玩家头像
        public UISprite[] sprFrame;              // 玩家头像边框
        public UILabel[] labLevel;               // 玩家等级
        public Game.HUDProgressBase[] hudProgress;   // hp进度条
        public UILabel labPlayerName;            // 玩家名
        public UILabel labPlayerLevel;           // 玩家等级
        public UISprite sprTeamSkill;            // 阵容技能
        public SkillButton skiTeamSkill;         // 阵容技能
    }
}
