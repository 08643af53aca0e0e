/*
 * While the skill exists, it hooks the user's doHurt so each hit the user takes also deals damage
 * * Pct / 100 + reboundDamage to the attacker. The user still takes the hit, since the handler
 * returns nothing. For example, a 200 hit with Pct 30 and reboundDamage 10 sends 70 back. The hook
 * is removed on despawn.
 */
using System.Collections.Generic;
using UnityEngine;
using Game;

namespace Game
{
    public class SkillReboundDamage_Passive : SkillBaseAssist
    {
        public SkillArg reboundDamage;
        public SkillArg Pct;

        void Awake()
        {
            skillBase.doSkillSpawned += OnSkillSpawned;
            skillBase.doSkillDespawn += OnSkillDespawn;
        }

        void OnSkillDespawn()
        {
            skillBase.skillInfo.user.characterHealth.doHurt -= OnCharacterHurt;
        }

        void OnSkillSpawned()
        {
            skillBase.skillInfo.user.characterHealth.doHurt += OnCharacterHurt;
        }

        void OnCharacterHurt(CharacterCom sufferer, float damage, CharacterCom murderer, bool magic,bool critical, Dictionary<string, object> args)
        {
            if (args != null && args.ContainsKey("ReBound"))    //受到反弹之后就不会继续反弹了，不然就死循环了。。
            {
                return;
            }

            // Pct is a percentage, so Pct 50 returns half the hit before the flat bonus is added.
            float retDam = damage * (this.Pct.Value(skillBase) / 100);
            retDam += this.reboundDamage.Value(skillBase);

            // The ReBound key marks the returned hit, so the attacker's own rebound handler
            // ignores it.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("ReBound",true);
            murderer.characterHealth.Damage(retDam, false, false, this.skillBase.skillInfo.user, true, dic);
        }
    }
}
