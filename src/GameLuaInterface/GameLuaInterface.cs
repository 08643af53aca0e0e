/*
 * Static helpers that reach into the live battle through the static registries `Hero.heros`,
 * `Hero.currentControledHero`, `CharacterManager` and `Enemy.enemies`. They move heroes, freeze or
 * unfreeze characters, edit skill cooldowns, ranges and knockback, and force damage. Enemies are
 * located through `GetEnemyByID`, relative to a hero. Several changes are paired: a Set or Close
 * call saves the old value in a static field and a later Reset or ReSet call writes it back, so
 * each pair must finish before the same kind of pair starts again. `RegisterSkillAction` and
 * `SkillCallBack` also share static fields, and the callback removes itself after one use.
 */
using System;
using UnityEngine;
using XLua;

namespace Game
{
    /// <summary>
    /// Most parameters named heroId are used as an index into `Hero.heros`. Only `GetHeroById`,
    /// `GetHeroIndex` and `ClearHeroCD` match them against `heroInfo.Data.ID` instead.
    /// </summary>
    public class GameLuaInterface
    {
        /// <summary>
        /// Read by `SkillCallBack` and written by `RegisterSkillAction`; it is an index into an
        /// enemy group, not a data ID.
        /// </summary>
        public static int enemyId = 0;
        /// <summary>
        /// Fraction of the target's `HPMax` that `SkillCallBack` deals; it is set only by
        /// `RegisterSkillAction`. The parameters with the same name in the DirectDamage methods
        /// hide this field and leave it unchanged.
        /// </summary>
        public static float precentDamage;
        /// <summary>
        /// One slot shared by the hero and enemy range methods. A second Set call before the
        /// matching Reset overwrites the first saved radius.
        /// </summary>
        public static float attackRange;
        /// <summary>
        /// Holds the repel speed that `CloseRepel` zeroed, so `ReSetRepel` can restore it. Like
        /// `attackRange`, it holds only one value at a time.
        /// </summary>
        public static float repelSpeed;
        static Action<SkillBase> cjp;
        
        public static int GetControlHeroId()
        {
            return Hero.currentControledHero.characterState.heroInfo.Data.ID;
        }
        public static void MoveTeamToWorldPos(Vector3 pos)
        {
            // Sends the Run_to_position event only to the hero under control, with no per-hero
            // offset.
            Hero.currentControledHero.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, pos);
        }
        public static void MoveControlHeroToWorldPos(Vector3 pos)
        {
            Hero.currentControledHero.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, pos);
        }
        public static void MoveHeroToWorldPos(int heroId,Vector3 pos)
        {
            // heroId is an array slot here. A null slot or an out-of-range index fails, because
            // nothing is checked.
            Hero.heros[heroId].characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, pos);
        }
        public static void MoveTeamToCommonWorldPos(Vector3 pos)
        {
            // Counts only the non-null heroes, so the gaps in the array don't widen the spacing.
            // For example, the third living hero gets index 2 and runs to pos + (2, 0, 2).
            int index = 0;
            foreach(var hero in Hero.heros)
            {
                if (hero != null)
                {
                    hero.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, pos + new Vector3(1, 0, 1) * index);

                    index++;
                }
            }
        }
        public static void UseSkillKill(CharacterCom who,CharacterCom target, int skillId, float power)
        {

            // Armor and dodge are cleared before the skill fires, so the hit that follows is not
            // reduced or avoided.
            SetArmor(target, 0);
            SetDodge(target, 0);
            // The power is written into the slot's first argument before `UseSkill`, so the skill
            // reads the new value when it is cast. Here skillId is a slot index.
            who.characterSkill.skillSlots[skillId].args[0] = power;


            // The skill is aimed at the target's current world position, not at the target object.
            who.characterSkill.UseSkill(skillId, target.gameObject.transform.position, false);
        }


        public static void SetArmor(CharacterCom c, float armor)
        {
            // The chained assignment sets the origin and current values of both physical and magic
            // armor to the same number.
            c.characterHealth.originPhysicsArmor= c.characterHealth.PhysicsArmor = c.characterHealth.originMagicArmor= c.characterHealth.MagicArmor = armor;

        }
        public static void SetDodge(CharacterCom c, float dodge)
        {
            // Sets the origin dodge and the current dodge together.
            c.characterHealth.originDodge = c.characterHealth.dodge = dodge;
        }
        public static void ShowFireFocus(int enemyId)
        {
            // Looks the enemy up relative to the hero under control. Nothing is shown when the
            // lookup returns null.
            var enemy = GetEnemyByID(Hero.currentControledHero, enemyId);
            if (enemy != null)
                FocusFire.Ins.Show(enemy);
        }
        /// <summary>
        /// Zeroes the knockback speed of a hero skill and saves the old speed in `repelSpeed`. It
        /// should be called before `ReSetRepel` for the same slot.
        /// </summary>
        public static void CloseRepel(int heroId, int skillId)
        {
            var hero = Hero.heros[heroId];
            if (hero != null)
            {
                var heroSkill = hero.characterSkill;
                if (heroSkill != null)
                {
                    // Assumes that the slot index is valid and that the slot has a skillObject;
                    // only a missing component is logged.
                    SkillBuffRepel skillBuffRepel = heroSkill.skillSlots[skillId].skillObject.GetComponent<SkillBuffRepel>();
                    if (skillBuffRepel == null)
                    {
                        UnityEngine.Debug.LogError("不存在[ SkillBuffRepel ] 组件");
                    }
                    else
                    {
                        // The old speed must be saved before it is zeroed, or `ReSetRepel` would
                        // restore 0.
                        repelSpeed = skillBuffRepel.repelSpeed;
                        skillBuffRepel.repelSpeed = 0;
                    }
                }
            }

        }

        public static void ReSetRepel(int heroId, int skillId)
        {
            var hero = Hero.heros[heroId];
            if (hero != null)
            {
                var heroSkill = hero.characterSkill;
                if (heroSkill != null)
                {
                    SkillBuffRepel skillBuffRepel = heroSkill.skillSlots[skillId].skillObject.GetComponent<SkillBuffRepel>();
                    if (skillBuffRepel == null)
                    {
                        UnityEngine.Debug.LogError("不存在[ SkillBuffRepel ] 组件");
                    }
                    else
                    {
                        // Writes back whatever `repelSpeed` holds. If `CloseRepel` was never
                        // called, that is the field's default of 0.
                        skillBuffRepel.repelSpeed= repelSpeed;
                    }
                }
            }
        }
        public static void MakeCharacterHold(CharacterCom c)
        {
            c.characterState.Hold();
        }
        public static void MakeCharacterUnHold(CharacterCom c)
        {
            c.characterState.UnHold();
        }
        public static void HoldAllEnemies()
        {
            // `GetAllEnemy` returns a collection of groups relative to the controlled hero, so
            // both levels are walked to reach every enemy.
            var allenemy = CharacterManager.GetAllEnemy(Hero.currentControledHero);
            foreach (var temp in allenemy.Values)
            {
                foreach (var c in temp)
                {
                    MakeCharacterHold(c);
                }
            }
        }
        public static void UnHoldAllEnemies()
        {
            var allenemy = CharacterManager.GetAllEnemy(Hero.currentControledHero);
            foreach (var temp in allenemy.Values)
            {
                foreach (var c in temp)
                {
                    MakeCharacterUnHold(c);
                }
            }
        }
        public static void HoldAllHeros()
        {
            // Walks the array with `foreach` and skips empty hero slots.
            foreach (var hero in Hero.heros)
            {
                if (hero != null)
                {
                    MakeCharacterHold(hero);
                }
            }
        }
        public static void UnHoldAllHeros()
        {
            foreach (var hero in Hero.heros)
            {
                if (hero != null)
                {
                    MakeCharacterUnHold(hero);
                }
            }
        }
        /// <summary>
        /// Enumerates the enemy groups, but it returns from the first group produced. If that group
        /// is empty, it returns null. Otherwise it indexes that group with id directly, so id is a
        /// position in the group, not a character ID.
        /// </summary>
        public static CharacterCom GetEnemyByID(CharacterCom c, int id)
        {
            var allenemy = CharacterManager.GetAllEnemy(c);
            foreach (var temp in allenemy.Values)
            {
                if(temp.Count==0)
                {
                    return null;
                }
                return temp[id];
            }
            // Reached only when `GetAllEnemy` produced no groups at all.
            return null;
        }
        public static Vector3 GetAttackTargetPosition(int heroID,int enemyId)
        {
            // Uses heroID as an array slot to choose whose enemies are searched.
            var enemy = GetEnemyByID(Hero.heros[heroID], enemyId);
            if (enemy != null)
            {
                // Converts the enemy's world position to NGUI space. Callers get `Vector3.zero`
                // when the enemy lookup returns null.
                Vector3 changedVec = GetWorldToNGUI(enemy.transform.position);
                return changedVec;
            }
            return Vector3.zero;
        }
        public static Vector3 GetWorldToNGUI(Vector3 pos)
        {
            // The gameplay camera maps the world point to viewport coordinates, from 0 to 1 across
            // the screen.
            Vector3 screenPos = Camera.main.WorldToViewportPoint(pos);
            // The NGUI camera maps the same viewport point back into its own world space, so a UI
            // element placed there covers the 3D target.
            Vector3 changedVec = UI.MainNGUICamera.instance.GetComponent<Camera>().ViewportToWorldPoint(screenPos);
            // Flattens the point onto the UI plane at z = 0.
            changedVec.z = 0;
            return changedVec;
        }
        public static void SetCharacterAnimationSpeed(bool isHero,int cID,float speed)
        {
            // When isHero is false, cID is an index into the enemy group of the controlled hero.
            // When it is true, cID is a slot in `Hero.heros`.
            if(isHero==false)
            {
                var enemy = GetEnemyByID(Hero.currentControledHero, cID);
                if (enemy != null)
                {
                    Debug.Log("change Speed " + isHero + "  cId " + cID + "  speed " + speed);
                    // Changes only the Animator playback speed; movement and timers are left as
                    // they are.
                    enemy.characterState.animator.speed = speed;

                }
            }
            else
            {
                var hero = Hero.heros[cID];
                if (hero != null)
                {
                    hero.characterState.animator.speed = speed;
                }
            }
        }
        public static void StopTeamAttack()
        {
            // Uses an indexed loop, so null slots are skipped one by one.
            for (int i = 0; i < Hero.heros.Length; i++)
            {
                Hero hero = Hero.heros[i];
                if (hero != null)
                {
                    hero.characterAttack.StopAttack();
                }
            }
        }
        public static Hero GetHeroById(int _heroId)
        {
            for (int i = 0; i < Hero.heros.Length; i++)
            {

                Hero hero = Hero.heros[i];

                // Matches on the data ID and returns the first living hero that has it, or null if
                // none does.
                if (hero != null && hero.characterState.heroInfo.Data.ID == _heroId)
                {
                    return hero;
                }
            }
            return null;
        }
        public static int GetHeroIndex(int _heroId)
        {

            for (int i = 0; i < Hero.heros.Length; i++)
            {

                Hero hero = Hero.heros[i];

                if (hero != null && hero.characterState.heroInfo.Data.ID == _heroId)
                {
                    return i;
                }
            }
            // Logs the missing ID and returns -1, so callers must check the result before using it
            // as an index.
            UnityEngine.Debug.LogError("没有对应的英雄 ID：" + _heroId);
            return -1;
        }
        public static void ClearSkillCD()
        {
            foreach (var hero in Hero.heros)
            {
                if (hero != null)
                {
                    var heroSkill = hero.characterSkill;
                    if (heroSkill != null)
                    {
                        foreach (var skillSlot in heroSkill.skillSlots)
                        {
                            if (skillSlot != null)
                            {
                                // A hero at index 0 has every slot reset to 0. For other heroes,
                                // only the player-controlled slots go to 0, and the rest are set
                                // to 100000000.
                                if (hero.index != 0)
                                {
                                    if (skillSlot.controlByPlayer)
                                    {
                                        skillSlot.currentCD = 0;
                                    }
                                    else
                                    {
                                        skillSlot.currentCD = 100000000;
                                    }
                                }
                                else
                                {
                                    skillSlot.currentCD = 0;
                                }
                            }
                        }
                    }
                }
            }
        }
        public static void ClearHeroCD(int _heroId, int skillId)
        {
            // Searches by data ID rather than array slot. If several heroes share the ID, every
            // one of them is changed.
            foreach (var hero in Hero.heros)
            {
                if (hero != null && hero.characterState.heroInfo.Data.ID == _heroId)
                {
                    var heroSkill = hero.characterSkill;
                    if (heroSkill != null)
                    {
                        // skillId is a slot index, and it is not range-checked.
                        heroSkill.skillSlots[skillId].currentCD = 0;
                    }
                }
            }
        }
        public static void CloseEnemySkillCD(int enemyId)
        {
            // Every non-null slot of the chosen enemy gets cooldown 100000000. `ClearEnemyAllCD`
            // writes 0 to the same slots.
            var enemy = GetEnemyByID(Hero.currentControledHero, enemyId);
            if (enemy != null)
            {
                var enemySkill = enemy.characterSkill;
                if (enemySkill != null)
                {
                    foreach (var skillSlot in enemySkill.skillSlots)
                    {
                        if (skillSlot != null)
                        {
                            skillSlot.currentCD = 100000000;
                        }
                    }
                }
            }
        }
        public static void ClearEnemyAllCD(int enemyId)
        {
            // Unlike `CloseEnemySkillCD`, this does not check the lookup result before reading
            // `characterSkill`.
            var enemy = GetEnemyByID(Hero.currentControledHero,enemyId);
            var enemySkill = enemy.characterSkill;
            if (enemySkill != null)
            {
                foreach (var skillSlot in enemySkill.skillSlots)
                {
                    if (skillSlot != null)
                    {
                        skillSlot.currentCD = 0;
                    }
                }
            }
        }
        public static void ClearEnemyCD(int enemyId, int skillId)
        {
            var enemy = GetEnemyByID(Hero.currentControledHero, enemyId);
            var enemySkill = enemy.characterSkill;
            if (enemySkill != null)
            {
                enemySkill.skillSlots[skillId].currentCD = 0;
            }
        }
        /// <summary>
        /// The enemy is looked up relative to the controlled hero, and the skill is aimed at that
        /// hero's position.
        /// </summary>
        public static void EnemyUseSkill(int enemyId, int skillId)
        {
            var curHero = Hero.currentControledHero;
            var enemyC = GetEnemyByID(curHero, enemyId);
            // Logs an error when the lookup fails, but the next line still runs.
            if (enemyC == null)
                Debug.LogError("EnemyUseSkill  error");
            enemyC.characterSkill.UseSkill(skillId, curHero.gameObject.transform.position, false);
        }

        public static void SetEnemySkillRange(int enemyId, int skillId, float range)
        {

            Hero curHero = Hero.currentControledHero;
            if (curHero != null)
            {
                var enemy = GetEnemyByID(curHero, enemyId);
                var enemyskill = enemy.characterSkill;
                if (enemyskill != null)
                {
                    // Reads the overlap component on the skill object, saves its current radius in
                    // the shared `attackRange`, then applies the new radius.
                    SkillAffectOverlapAlive o = enemyskill.skillSlots[skillId].skillObject.GetComponent<SkillAffectOverlapAlive>();
                    attackRange = o.radius;
                    o.radius = range;
                }
            }
        }
        public static void ResetEnemySkillRange(int enemyId, int skillId)
        {
            Hero curHero = Hero.currentControledHero;
            if (curHero != null)
            {
                var enemy = GetEnemyByID(curHero, enemyId);
                var enemyskill = enemy.characterSkill;
                if (enemyskill != null)
                {

                    SkillAffectOverlapAlive o = enemyskill.skillSlots[skillId].skillObject.GetComponent<SkillAffectOverlapAlive>();
                    // Restores the radius from `attackRange`, which holds whichever Set call ran
                    // most recently, hero or enemy.
                    o.radius = attackRange;
                }
            }
        }
        public static void OpenEnemyDirectDamage(int enemyId, float precentDamage)
        {
            Hero curHero = Hero.currentControledHero;
            if (curHero != null)
            {
                var enemy = GetEnemyByID(curHero, enemyId);
                var enemyAttack = enemy.characterAttack;
                if (enemyAttack != null)
                {
                    // Sets the flag and the percentage together on the enemy's attack component.
                    // No method shown here clears the enemy flag.
                    enemyAttack.DirectDamage = true;
                    enemyAttack.DirectDamagePercentage = precentDamage;
                }
            }
        }
        /// <summary>
        /// Zeroes armor and dodge on every non-null hero; the enemyId parameter is not read.
        /// </summary>
        public static void CloseAllHeroMiss(int enemyId)
        {
            foreach(var hero in Hero.heros)
            {
                if (hero == null)
                    continue;
                SetArmor(hero, 0);
                SetDodge(hero, 0);

            }
        }
        public static void CloseAllEnemyMiss(int heroId,int enemy0,int enemy1,int enemy2)
        {
            // Looks up three enemies of the given hero, one by one. Each pair of lines strips
            // armor and dodge without checking the lookup result.
            var hero = Hero.heros[heroId];
            var enemyC = GetEnemyByID(hero, enemy0);
            SetArmor(enemyC, 0);
            SetDodge(enemyC, 0);


            enemyC = GetEnemyByID(hero, enemy1);
            SetArmor(enemyC, 0);
            SetDodge(enemyC, 0);

            enemyC = GetEnemyByID(hero, enemy2);
            SetArmor(enemyC, 0);
            SetDodge(enemyC, 0);
        }
        public static void HideEnemy(int heroId, int enemyId)
        {
            // Deactivates the enemy's GameObject; `ShowEnemy` activates it again. Both look the
            // enemy up the same way.
            var enemyC = GetEnemyByID(Hero.heros[heroId], enemyId);
            enemyC.gameObject.SetActive(false);
        }
        public static void ShowEnemy(int heroId, int enemyId)
        {
            var enemyC = GetEnemyByID(Hero.heros[heroId], enemyId);
            enemyC.gameObject.SetActive(true);
        }
        public static void RegisterSkillAction(int heroId, int enemyId, float precentDamage)
        {
            var curHero = Hero.heros[heroId];
            if (curHero != null)
            {
                var heroSkill = curHero.characterSkill;
                if (heroSkill != null)
                {
                    // The target and the percentage are stored statically before the callback is
                    // attached, because `SkillCallBack` receives only the spawned skill.
                    GameLuaInterface.enemyId = enemyId;
                    GameLuaInterface.precentDamage = precentDamage;
                    // Plain assignment replaces any handler already on `OnSkillSpawned`, rather
                    // than adding to it.
                    heroSkill.OnSkillSpawned = SkillCallBack;

                }
            }
        }
        public static void SkillCallBack(SkillBase sBase)
        {
            // Finds the stored enemy index relative to the skill's user, not the controlled hero.
            var targetEnemy = GetEnemyByID(sBase.skillInfo.user, enemyId);
            // Damage is a fraction of the target's maximum HP. For example, an `HPMax` of 1000 and
            // a `precentDamage` of 0.3 deal 300, whatever HP the target has left.
            targetEnemy.characterHealth.Damage(targetEnemy.characterHealth.HPMax* precentDamage, false, false, sBase.skillInfo.user, true);
            // Removing the handler after the first spawned skill makes the registration fire once;
            // it must be registered again for another hit.
            sBase.skillInfo.user.characterSkill.OnSkillSpawned = null;

        }
        public static void OpenHeroDirectDamage(int heroId, float precentDamage)
        {
            Hero curHero = Hero.heros[heroId];
            if (curHero != null)
            {
                var heroAttack = curHero.characterAttack;
                if (heroAttack != null)
                {
                    // The flag and the percentage are set together; `CloseHeroDirectDamage` clears
                    // only the flag and leaves the percentage stored.
                    heroAttack.DirectDamage = true;
                    heroAttack.DirectDamagePercentage = precentDamage;
                }
            }
        }
        public static void CloseHeroDirectDamage(int heroId)
        {
            Hero curHero = Hero.heros[heroId];
            if (curHero != null)
            {
                var heroAttack = curHero.characterAttack;
                if (heroAttack != null)
                {
                    heroAttack.DirectDamage =false ;
                }
            }
           
        }
        public static void SetHeroSkillRange(int heroId, int skillId, float range)
        {
            Hero curHero = Hero.heros[heroId];
            if (curHero != null)
            {
                var heroSkill = curHero.characterSkill;
                if (heroSkill != null)
                {
                    // Same pattern as the enemy version: the old radius goes into the shared
                    // `attackRange`, and then the new radius is applied.
                    SkillAffectOverlapAlive o = heroSkill.skillSlots[skillId].skillObject.GetComponent<SkillAffectOverlapAlive>();
                    attackRange = o.radius;
                     o.radius = range;
                }
            }
        }
        public static void ResetHeroSKillRange(int heroId, int skillId)
        {
            Hero curHero = Hero.heros[heroId];
            if (curHero != null)
            {
                var heroSkill = curHero.characterSkill;
                if (heroSkill != null)
                {

                    SkillAffectOverlapAlive o = heroSkill.skillSlots[skillId].skillObject.GetComponent<SkillAffectOverlapAlive>();

                     // Pair this with a preceding `SetHeroSkillRange` on the same slot; it
                     // restores whatever radius that call saved.
                     o.radius = attackRange;
                }
            }

        }
        public static void ShowBossWarning(int enemyId)
        {
            // The found character must also carry an `Enemy` component, since its `enemyDef` and
            // health are passed to the campaign UI's boss HP display.
            var enemy = GetEnemyByID(Hero.currentControledHero, enemyId).GetComponent<Enemy>();
            GameModeCampaign.Ins.uiInterface.ShowBossHP(enemy.enemyDef, enemy.characterHealth);
        }
        public static void PauseSkillCD()
        {
            // Turning the skill component off for every character in every group of
            // `allCharacters` is how cooldowns are paused here. `ResumeSkillCD` turns the same
            // components back on.
            foreach (var uion in CharacterManager.allCharacters.Values)
            {
                foreach (var c in uion)
                {
                    c.characterSkill.enabled = false;
                }
            }

        }


        public static void ResumeSkillCD()
        {
            foreach (var uion in CharacterManager.allCharacters.Values)
            {
                foreach (var c in uion)
                {
                    c.characterSkill.enabled = true;
                }
            }
        }
        public static void OpenEnemyAutoFindPath(bool isOpen)
        {
            var allenemy = CharacterManager.GetAllEnemy(Hero.currentControledHero);
            foreach (var temp in allenemy.Values)
            {
                foreach (var c in temp)
                {
                    // Sets `AutoFindPath` to true on every enemy that `GetAllEnemy` returns for
                    // the controlled hero.
                    c.characterAi.AutoFindPath = true;
                }
            }
        }
        public static void CloseEnemySkillPreWarn()
        {
            foreach (var enemy in Enemy.enemies)
            {
                // Clearing `OnSkillPrepare` removes every handler on each enemy in
                // `Enemy.enemies`; nothing here restores them.
                enemy.characterSkill.OnSkillPrepare = null;
            }

        }
        public static void CloseAllHeroAutoFindPath()
        {
            foreach (var hero in Hero.heros)
            {
                if (hero != null)
                {
                    // Turns off automatic pathing for every living hero.
                    hero.characterAi.AutoFindPath = false;
                }
            }
        }
        public static void CloseAllHatred()
        {
            Debug.Log("关闭所有仇恨");
            // Turns off the hatred effect on every character in every group, heroes and enemies
            // alike.
            foreach (var temp in CharacterManager.allCharacters.Values)
            {
                foreach (var c in temp)
                {
                    c.characterAttack.Hatred.TakeEffect = false;
                }
            }
        }




    }

}
