/*
 * Builds and places the player's heroes, up to three, stored by index in the static heros array.
 * CreateHero calls SetPrefabToHero to add the Hero component and set layers, unions, AI and
 * navigation by game mode. It then applies hero data, copies the global AI switches, registers
 * skill buttons with the UI and gives index 0 control. GetPositionByType spreads the team around a
 * spawn point. IsLeft and IsRight compare this hero's index with the other uncontrolled hero's.
 */
using GameClient;
using UnityEngine;
using XLua;

namespace Game
{
    public partial class Hero
    {
        /// <summary>
        /// Three slots, so heroIndex must be 0, 1 or 2.
        /// </summary>
        public static Hero[] heros = new Hero[3];

        public static Hero CreateHero(GameObject g, HeroInfo heroInfo, int heroIndex)
        {
            Hero hero = SetPrefabToHero(g, heroIndex);

            // Every skill of the first hero is driven by the player.
            if (heroIndex == 0)
            {
                foreach (CharacterSkillSlot skillslot in hero.characterSkill.skillSlots)
                {
                    skillslot.controlByPlayer = true;
                }
            }

            hero.c.ApplyAttr(heroInfo, false);

            hero.characterAi.AutoFindPath = GameManager.ins.AutoFindPath;
            hero.characterAi.AutoUseSkill = GameManager.ins.AutoUseSkill;

            for (int j = 0; j < hero.characterSkill.skillSlots.Count;j++ )
            {
                CharacterSkillSlot temp = hero.characterSkill.skillSlots[j];
                // Index 0 registers a UI button for every slot. Other heroes register only slots
                // already marked controlByPlayer, which this method sets only for index 0.
                if (heroIndex == 0)
                {
                    GameModeBase.gameUIInterface.InitHeroSkill(heroIndex, j, temp);
                }
                else
                {
                    if (temp.controlByPlayer)
                    {
                        GameModeBase.gameUIInterface.InitHeroSkill(heroIndex, j, temp);
                    }
                }
            }

            heros[heroIndex] = hero;

            if (heroIndex == 0)
            {
                hero.SetControled();
            }

            return hero;
        }

        public static Vector3 GetPositionByType(Transform spawnPoint, int index)
        {
            Vector3 v = Vector3.zero;
            // Index 0 stands on the point when online and 3 units ahead of it offline. Index 1 is
            // 3 units to its left and index 2 is 3 units to its right. Any other index yields
            // Vector3.zero.
            switch (index)
            {
                case 0:
                    if (GameManager.IsOnline)
                    {
                        v = spawnPoint.position;
                    }
                    else
                    {
                        v = spawnPoint.position + spawnPoint.forward * 3;
                    }
                    break;
                case 1:
                    v = spawnPoint.position - spawnPoint.right * 3;
                    break;
                case 2:
                    v = spawnPoint.position + spawnPoint.right * 3;
                    break;
            }
            return v;
        }

        public bool IsLeft
        {
            get
            {
                Hero temp = null;
                // Takes the first hero in the array that is not null, not controlled and not this
                // one, so the comparison is with the other follower.
                foreach (Hero hero in heros)
                {
                    if (hero != null && !hero.isControled)
                    {
                        if (hero != this)
                        {
                            temp = hero;
                            break;
                        }
                    }
                }
                // With no such hero, this one counts as left, and IsRight below returns false.
                if (temp == null)
                {
                    return true;
                }

                // For example, with hero 0 controlled, hero 1 is left of hero 2 because 1 - 2 < 0.
                return index - temp.index < 0;
            }
        }

        public bool IsRight
        {
            get
            {
                Hero temp = null;
                foreach (Hero hero in heros)
                {
                    if (hero != null && !hero.isControled)
                    {
                        if (hero != this)
                        {
                            temp = hero;
                            break;
                        }
                    }
                }
                if (temp == null)
                {
                    return false;
                }

                return index - temp.index > 0;
            }
        }


        public static Hero SetPrefabToHero(GameObject g, int index)
        {
            Hero hero = g.AddComponent<Hero>();
            hero.index = index;

            LayerManager layerMgr = LayerManager.ins;
            g.tag = layerMgr.playerTag;
            LayerManager.SetLayerRecursion(g, layerMgr.player);
            hero.characterAttack.allyLayer = layerMgr.player;
            hero.characterAttack.attackLayer = layerMgr.enemy;

            // Modes absent from this switch leave the union fields and dropAfterDeath untouched.
            switch (GameManager.ins.GameMode)
            {
                case GameMode.MeleePVP:
                    // Pow(2, 1) is 2, which is bit 1. The enemy union is its bitwise complement,
                    // meaning every other bit.
                    hero.characterState.union = (CharacterUnion)Mathf.Pow(2, 1);
                    hero.characterAttack.allyUnion = hero.characterState.union;
                    hero.characterAttack.enemyUnion = (CharacterUnion)~(int)hero.characterAttack.allyUnion;
                    hero.characterHealth.dropAfterDeath = true;
                    break;
                case GameMode.WorldBoss:
                case GameMode.GuildBoss:
                    hero.characterState.union = (CharacterUnion)Mathf.Pow(2, 1);
                    // Pow(2, 15) is 32768. Allies are every bit except 15, so the enemy union,
                    // being the complement, is bit 15 alone.
                    CharacterUnion enemyUnion = (CharacterUnion)Mathf.Pow(2, 15);
                    hero.characterAttack.allyUnion = (CharacterUnion)(~(int)enemyUnion);
                    hero.characterAttack.enemyUnion = (CharacterUnion)~(int)hero.characterAttack.allyUnion;
                    hero.characterHealth.dropAfterDeath = true;
                    break;
                case GameMode.Campaign:
                case GameMode.Trial:
                case GameMode.Arena:
                case GameMode.Conquest:
                case GameMode.Tutorial:
                case GameMode.Glory:
                case GameMode.EvilArena:
                case GameMode.GuildAcross:
                case GameMode.Mine:
                    hero.characterState.union = (CharacterUnion)Mathf.Pow(2, 1);
                    hero.characterAttack.allyUnion = (CharacterUnion)Mathf.Pow(2, 1);
                    hero.characterAttack.enemyUnion = (CharacterUnion)~(int)hero.characterAttack.allyUnion;
                    hero.characterHealth.dropAfterDeath = false;
                    break;
            }

            hero.characterAi.InitAI(new HeroAI(hero.characterAi, hero));

            // Arena and boss style modes turn automatic skill dodging off, while Campaign, Trial
            // and Conquest turn it on. Any other mode logs an error and leaves the setting
            // unchanged.
            switch (GameManager.ins.GameMode)
            {
                case GameMode.Arena:
                case GameMode.EvilArena:
                case GameMode.MeleePVP:
                case GameMode.WorldBoss:
                case GameMode.Tutorial:
                case GameMode.GuildBoss:
                case GameMode.Glory:
                case GameMode.GuildAcross:
                case GameMode.Mine:
                    hero.characterAi.AutoAvoidSkill = false;
                    break;
                case GameMode.Campaign:
                case GameMode.Trial:
                case GameMode.Conquest:
                    hero.characterAi.AutoAvoidSkill = true;
                    break;
                default:
                    Debug.LogError("没有的模式");
                    break;
            }

            hero.characterHealth.enemySelectedTrigger.gameObject.SetActive(false);
            // Mask 7 sets bits 0 to 2, limiting the agent to NavMesh areas 0, 1 and 2.
            hero.characterControl.agent.areaMask = 7;//走路层
            hero.c.EnableGameCharacterCom();

            return hero;
        }
    }
}
