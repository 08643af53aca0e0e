/*
 * Spawns arena opponents from enemy definitions and turns a preloaded character prefab into an
 * AI-driven enemy. SpawnArenEnemy places the enemies around a spawn point, building each with
 * CreateArenaEnemy. CreateArenaEnemy instantiates the prefab and lets SetPrefabToArenaEnemy add
 * this component and set up layers, unions, AI and navigation, then applies the hero's attributes.
 * The static arenaEnemies array keeps each spawned enemy at its definition index, and spawn and
 * death are reported through GameEvent.
 */
using GameClient;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class ArenaEnemy:CharacterCom
    {
        /// <summary>
        /// Written by SpawnArenEnemy at the enemy's definition index.
        /// </summary>
        public static ArenaEnemy[] arenaEnemies = new ArenaEnemy[3];
        [System.NonSerialized]
        public int index=0;

     protected override void Awake()
        {
            // AddComponent in SetPrefabToArenaEnemy runs this Awake, so these handlers are
            // subscribed before that method goes on to configure the enemy.
            base.Awake();
            characterAi.AutoFindPath = true;
            characterHealth.doDeath += HandleOnDeath;
            // Each skill this enemy starts preparing shows its name as floating text at the body
            // mount point.
            characterSkill.OnSkillPrepare += (SkillUseInfo info, CharacterSkillSlot slot) => HUDText.Spawn(Singleton<GameObjectManager>.Ins.hudSkillNameEnemy, characterSkill.mountPointsDic[MountPointType.Body], slot.clientInfo.Data.Name);
        }
        /// <summary>
        /// Replaces the base handling with a red progress bar built from the hero info, and
        /// applyIntensity is ignored.
        /// </summary>
        public override void OnApplyHeroInfo(HeroInfo heroInfo, bool applyIntensity)
        {
            var h = characterHealth.hud.InitProgress(heroInfo, Singleton<GameObjectManager>.Ins.progressHUDPrefab, false);
            h.ChangeProgressColor(HUDProgressBase.Red);
        }

        void Start()
        {
            // Start runs after the setup that follows AddComponent, so listeners receive a fully
            // configured enemy.
            Singleton<GameEvent>.Ins.OnCharacterSpawn.Invoke(typeof(ArenaEnemy) , this);
        }
        void HandleOnDeath(CharacterCom murderer)
        {
            Singleton<GameEvent>.Ins.OnCharacterDead.Invoke(typeof(ArenaEnemy),this,murderer);
        }

        public static List<ArenaEnemy> SpawnArenEnemy(Transform spawnPoint, EnemyDef[] enemyDefs, bool checkHP)
        {
            // With no definitions there is nothing to fight, so the game is won at once and an
            // empty list is returned.
            if (enemyDefs == null || enemyDefs.Length == 0)
            {
                GameManager.ins.GameWin(null);
                return new List<ArenaEnemy>();
            }

            List<ArenaEnemy> ret = new List<ArenaEnemy>();
            Vector3 pos = new Vector3();
            for (int c = 0; c < enemyDefs.Length; c++)
            {
                // A skipped definition does not shift the others: each still uses its own index c
                // for its position, its index field and its slot in arenaEnemies.
                if (checkHP && enemyDefs[c].HeroInfo.ConquestEnemyLife <= 0)
                    continue;
                // Each index has a fixed offset of 3 units: 0 goes in front of the spawn point, 1
                // to its left and 2 to its right.
                switch (c)
                {
                    case 0:
                        pos = spawnPoint.position + spawnPoint.forward * 3;
                        break;
                    case 1:
                        pos = spawnPoint.position - spawnPoint.right * 3;
                        break;
                    case 2:
                        pos = spawnPoint.position + spawnPoint.right * 3;
                        break;
                    default:
                        break;
                }
                ArenaEnemy t = CreateArenaEnemy(pos,spawnPoint.rotation, enemyDefs[c]);
                ret.Add(t);
                t.index = c;
                arenaEnemies[c] = t;
                // This overrides the true value set in SetPrefabToArenaEnemy, so spawned arena
                // enemies end up with dropAfterDeath off.
                t.characterHealth.dropAfterDeath = false;
            }

            return ret;
        }




        public static ArenaEnemy CreateArenaEnemy(Vector3 pos ,Quaternion rot , EnemyDef enemyDef)
        {

            HeroInfo heroInfo = enemyDef.HeroInfo;
            GameObject g = CharacterManager.InsCharacterFromPreload(heroInfo.Data.Prefab, pos, rot);

            ArenaEnemy enemy = SetPrefabToArenaEnemy(g);
          // Attributes are applied only after the component and its combat setup exist.
          enemy.c.ApplyAttr(heroInfo, false);

            return enemy;

        }


        public static ArenaEnemy SetPrefabToArenaEnemy(GameObject g)
        {
            ArenaEnemy ret = g.AddComponent<ArenaEnemy>();
            LayerManager l = LayerManager.ins;
            g.tag = l.enemyTag;
            LayerManager.SetLayerRecursion(g, l.enemy);

            ret.characterAttack.allyLayer = l.enemy;
            ret.characterAttack.attackLayer = l.player;
            ret.characterAttack.alwaysFinishAttack = true;
            ret.characterHealth.dropAfterDeath = true;
            LayerManager.SetLayerRecursion(ret.characterHealth.enemySelectedTrigger.gameObject, l.enemySelect);

            ret.characterAi.InitAI(new ArenaEnemyAI(ret.characterAi, ret));
            ret.characterAi.AutoFindPath = true;
            ret.characterAi.AutoUseSkill = true;

            // Pow(2, 2) gives 4, a single-bit union. The enemy union is its bitwise complement, so
            // every other bit counts as hostile.
            ret.characterState.union = (CharacterUnion)(int)Mathf.Pow(2, 2);
            ret.characterAttack.allyUnion = ret.characterState.union;
            ret.characterAttack.enemyUnion = ~ret.characterAttack.allyUnion;
            // Mask 7 allows only the first three navigation areas.
            ret.characterControl.agent.areaMask = 7;
            ret.c.EnableGameCharacterCom();
            

            return ret;

        }

       

    }
}
