/*
 * SkillRuneInfo holds each skill's targeting-indicator settings. The SkillRune singleton picks one
 * of four RuneBase indicators by rune type, stores it in currentRuneBase, and forwards release and
 * hide calls to it. ShowRune has to run before ReleaseSkill, because ReleaseSkill calls
 * currentRuneBase directly.
 */
using UnityEngine;
using System;

namespace Game
{
	public enum SkillRuneType
    {
        Circle, Fixed, Sector, Line, Priority
    }
    [System.Serializable]
    public class SkillRuneInfo
    {
        public bool ShowPreWarn = true;
        public SkillRuneType runeType;
        public Color availableColor = Color.green;
        public Color notAvailableColor = Color.red;
        public float reachRadius = 10;
    }
    public class SkillRune : Singleton<SkillRune> 
	{
		public RuneBase circle;
        public RuneBase fixCircle;
        public RuneBase sector;
        public RuneBase line;

        [NonSerialized]
        public RuneBase currentRuneBase;

        /// <summary>
        /// For an assist hero, a Line rune's radius becomes 5 and a Sector rune's becomes 10, and
        /// the circle indicator is always used. Circle and Fixed keep the configured radius.
        /// Priority matches no case, so for a non-assist hero the indicator that was shown before
        /// stays selected.
        /// </summary>
        public void ShowRune(SkillRuneInfo runeInfo,bool isAssistHero,bool isLeft,Hero character)
        {
            var type = runeInfo.runeType;
            var reachRadius = runeInfo.reachRadius;
            switch (runeInfo.runeType)
            {
                case SkillRuneType.Circle:
                    currentRuneBase = circle;
                    break;
                case SkillRuneType.Fixed:
                    currentRuneBase = fixCircle;
                    break;
                case SkillRuneType.Line:
                    if (isAssistHero)
                    {
                        reachRadius = 5;
                    }
                    currentRuneBase = line;
                    break;
                case SkillRuneType.Sector:
                    if (isAssistHero)
                    {
                        reachRadius = 10;
                    }
                    currentRuneBase = sector;
                    break;
            }
            if (isAssistHero)
            {
                currentRuneBase = circle;
                type = SkillRuneType.Circle;
            }
            currentRuneBase.Show(runeInfo, isAssistHero, isLeft,reachRadius, character);
        }

        public bool ReleaseSkill(int skillIndex)
        {
            return currentRuneBase.ReleaseSkill(skillIndex);
        }

        public void Hide()
        {
            // Hide does nothing if ShowRune has never been called.
            if (currentRuneBase != null)
            {
                currentRuneBase.Hide();
            }
        }
    }
}
