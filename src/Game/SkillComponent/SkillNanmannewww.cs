/*
 * While the skill is alive, caps each hit its user takes at a percentage of the sufferer's maximum
 * HP, hooking the before-hurt event on spawn and removing it on despawn.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
    public class SkillNanmanwuyi03 : SkillBaseAssist
    {
        public SkillArg per;

        private void Awake()
        {
            skillBase.doSkillSpawned += () =>
            {
                skillBase.skillInfo.user.characterHealth.doBeforeHurt += DoBeforeHurt;
            };

            skillBase.doSkillDespawn += () =>
            {
                skillBase.skillInfo.user.characterHealth.doBeforeHurt -= DoBeforeHurt;
            };
        }

        private float DoBeforeHurt(CharacterCom suffer, float damage, CharacterCom murderer,bool isMagic, bool critical, Dictionary<string, object> args)
        {
            float _h = per.Value(skillBase) / 100f*suffer.characterHealth.HPMax;

            // Example: per 20 and HPMax 1000 give a cap of 200; a 350 hit returns 200 and shows
            // the reduction label, a 150 hit passes unchanged.
            if (damage >= _h)
            {
                HUDText.SpawnBuff(suffer,"伤害减免");
                return _h;
            }

            return damage;
        }

    }
}
