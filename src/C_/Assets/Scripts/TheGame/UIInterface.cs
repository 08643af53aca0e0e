/*
 * Gives the UI a static entry point into the running game. It covers camera targeting, switching
 * the controlled hero, loading hero display models, skill aiming and release through the SkillRune
 * singleton, auto-play toggles, the arena clock, and damage statistics. A skill is aimed with
 * PrepareSkill, which selects and shows an indicator. ReleaseSkill then goes to that same
 * indicator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Update;

namespace Game
{
	public class UIInterface
	{
        public static void ChangeCameraTarget(int heroIndex,bool lookAtEnemy=false,bool lerp=false)
        {
            if(lookAtEnemy)
            {
                LTHCamera.instance.SetTarget(ArenaEnemy.arenaEnemies[heroIndex],lerp);
            }
            else
            {
                LTHCamera.instance.SetTarget(Hero.heros[heroIndex], lerp);
            }
        }

        public static void ChangeControledHere(int heroIndex)
        {
            // Hero switching is blocked while the campaign forces movement after a wave.
            if (GameModeCampaign.Ins != null && GameModeCampaign.Ins.ForceMoveAfterWave) return;
            // Empty slots and dead heroes are ignored.
            if (Hero.heros[heroIndex] != null && Hero.heros[heroIndex].characterHealth.isAlive)
            {
                Hero.heros[heroIndex].SetControled();
                LTHCamera.instance.SetTarget(Hero.heros[heroIndex],true);
                GameModeBase.gameUIInterface.SelectHero(heroIndex);
            }
        }

        public static CharacterUIShow ShowUIHero(string name)
        {
            // Loads the hero model from update/hero/ plus the name, places it at the origin, and
            // hands it to CharacterUIShow. The async version does the same work inside the load
            // callback.
            var o = UResources.Load("update/hero/" + name);
            var go = GameObject.Instantiate(o, Vector3.zero, Quaternion.identity) as GameObject;
            var ui = CharacterUIShow.SetPrefabToUIShow(go);
            return ui;
        }
        public static void ShowUIHeroAsync(string name,Action<CharacterUIShow> onDone)
        {
            UResources.LoadAsync("update/hero/" + name, obj =>
            {
                var go = GameObject.Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
                var ui = CharacterUIShow.SetPrefabToUIShow(go);
                onDone(ui);
            });
        }

        static void PrepareSkill(Hero hero, int skillIndex, bool assistHero, bool isLeft)
        {
            Singleton<SkillRune>.Ins.ShowRune(hero.characterSkill.skillSlots[skillIndex].skillObject.runeInfo, assistHero, isLeft, hero);
        }

        public static void ReleaseGroupSkill()
        {
        }

        public static void ReleaseArtifactSkill(CharacterSkillSlot skillSlot)
        {
            // Does nothing while the slot is on cooldown.
            if (skillSlot.currentCD > 0) return;
            var user = skillSlot.skillInfo.user;
            // If the user is dead, an alive ally casts instead. The skill spawns at the camera
            // target's position and rotation rather than the caster's.
            if (!user.characterHealth.isAlive)
                user = CharacterManager.GetAliveAlly(user);
            SkillInfo info = new SkillInfo(skillSlot, LTHCamera.instance.target.position, LTHCamera.instance.target.rotation, user, CharacterManager.FindNearstEneny(user), user.characterSkill.mountPointsDic[skillSlot.skillObject.mpType], false, false);
            SkillBase.SpawnSkill(skillSlot.skillObject, info, true);
            skillSlot.StartCD();
        }

        public static void ToggleAutoFindPath(bool value)
        {
            GameManager.ins.AutoFindPath = value;
        }

        public static void ToggleAutoAttack(bool value)
        {
            GameManager.ins.AutoUseSkill = value;
        }

        /// <summary>
        /// Slot 0 is the main hero and uses the standard indicator. Slots 1 and 2 are assist heroes
        /// on the left and right. Any other index does nothing.
        /// </summary>
        public static void PrepareSkill(int heroIndex,int skillIndex)
        {
            switch(heroIndex)
            {
                case 0:
                    PrepareSkill(Hero.heros[heroIndex], skillIndex, false, true);
                    break;
                case 1:
                    PrepareSkill(Hero.heros[heroIndex], skillIndex, true,true);
                    break;
                case 2:
                    PrepareSkill(Hero.heros[heroIndex], skillIndex, true,false);
                    break;
            }
        }
        public static bool ReleaseSkill(int heroIndex,int skillIndex)
        {
            // Releases through the indicator that was last shown, and passes on only skillIndex.
            return Singleton<SkillRune>.Ins.ReleaseSkill(skillIndex);
        }
        public static int CurrentTime()
        {
            if (GameManager.ins == null) return 0;
            // Truncates toward zero, so an AreaTime of 12.9 gives 12. It returns 0 when there is
            // no GameManager.
            return (int)GameManager.ins.AreaTime;
        }

        public static void OnCloseGame()
        {
            GameManager.ins.OnCloseGame();
        }
        public static void OnLoadFinish()
        {
            GameManager.ins.OnLoadFinish();
        }

        public static void ChangeWatchTarget(CharacterCom target = null)
        {
            // With no target given, moves to the pvp enemy after the one the camera currently
            // watches. With 3 enemies and the current one at index 2, the index becomes 3 and
            // wraps to 0. If the current character is not in the list, the index stays 0 and
            // becomes 1.
            if(target==null)
            {
                target = LTHCamera.instance.targetCharacter;
                int index = 0;
                for (int i = 0; i < FakeMeleeEnemy.pvpEnemies.Count; i++)
                {
                    if(FakeMeleeEnemy.pvpEnemies[i].transform==target.transform)
                    {
                        index = i;
                        break;
                    }
                }
                index += 1;
                if(index==FakeMeleeEnemy.pvpEnemies.Count)
                {
                    index = 0;
                }
                target = FakeMeleeEnemy.pvpEnemies[index];
                
            }
            LTHCamera.instance.SetTarget(target, true);
        }

        /// <summary>
        /// Returns the game mode's own lists, not copies.
        /// </summary>
        public static List<HeroDamageStatis> MineDamageStatis
        {
            get
            {
                return GameManager.ins.gameModeBase.DamageStatis.MineDamages;
            }
        }
        public static List<HeroDamageStatis> EnemyDamageStatis
        {
            get
            {
                return GameManager.ins.gameModeBase.DamageStatis.EnemyDamages;
            }
        }

    }
}
