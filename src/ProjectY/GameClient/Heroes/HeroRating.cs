/*
 * Records a hero's rating and battle point with a NewSkill list of SkillInfo, which the
 * constructor creates empty so it is never null.
 */
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.SQLite;
using XPlugin.Data.Json;
using AVal = XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    public class HeroRatingState
    {
        public int Rating;
        public int BattlePoint;
        public List<SkillInfo> NewSkill;

        public HeroRatingState()
        {
            NewSkill = new List<SkillInfo>();
        }
    }
} // namespace GameClient
