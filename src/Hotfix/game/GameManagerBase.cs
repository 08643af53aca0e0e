/*
 * Defines the base game mode for a level. GameManager gets its mode from ChooseGameMode, which
 * maps the GameMode value to a subclass and attaches the manager. The manager can then forward its
 * lifecycle and match events to the virtual hooks, most of which are empty here for subclasses to
 * override. The shared behaviour here toggles AI flags on every hero and builds the player and
 * enemy artifact skill slots, which it hands to the static UI interface.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameClient;
using XLua;
namespace Game
{
    /// <summary>
    /// The XLua Hotfix attribute marks this class so its methods can be replaced from Lua at
    /// runtime.
    /// </summary>
    [Hotfix]
    public class GameModeBase
    {
        /// <summary>
        /// This is static, so every mode instance shares it. It must be assigned before either
        /// Spawn artifact method runs, because both methods call it on every path.
        /// </summary>
        static public IGameUI gameUIInterface;
        /// <summary>
        /// This is set by ChooseGameMode. StartCoroutine relies on it, because this class is not a
        /// MonoBehaviour.
        /// </summary>
        public GameManager gameManager;
        public DamageStatis DamageStatis;

        public virtual void Awake()
        {

        }

        public virtual void Start()
        {

        }
        public virtual void OnGUI()
        {

        }

        public virtual void Update()
        {

        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnLoadFinish()
        {
            
        }

        public virtual void OnStartGame()
        {

        }

        public virtual void HoldGame()
        {

        }


        public virtual void ResumeHoldGame()
        {

        }

        public virtual void PauseGame()
        {

        }

        public virtual void ResumeGame()
        {

        }

        public virtual void OnCloseGame()
        {

        }

        /// <summary>
        /// Writes the same flag to the AI of every hero in the static list and skips null entries.
        /// </summary>
        public virtual void OnAutoFindPathChange(bool value)
        {
            foreach (Hero hero in Hero.heros)
            {
                if (hero != null)
                {
                    hero.characterAi.AutoFindPath = value;
                }
            }
        }

        public virtual void OnAutoUseSkillChange(bool value)
        {
            foreach (Hero hero in Hero.heros)
            {
                if (hero != null)
                {
                    hero.characterAi.AutoUseSkill = value;
                }
            }
        }

        /// <summary>
        /// Builds a skill slot from the player's artifact main skill and sends it to the UI. With
        /// no artifact, the UI gets nulls instead.
        /// </summary>
        public virtual void SpawnArtifactSkill()
        {
            if(Client.Me.Artifact!=null)
            {
                string prefab = Client.Me.Artifact.MainSkill.Data.Prefab;
                SkillBase skillPrefab = GameObjectUtility.LoadSkillFromUpdate(prefab);
                // Mathf.Pow(2, 1) gives 2, so the mask is the single bit value 2. For
                // enemy-affecting skills, the next line inverts it to ~2, which sets every bit
                // except that one.
                CharacterUnion mask = (CharacterUnion)((int)Mathf.Pow(2, 1));
                if (skillPrefab.affectUnionType == AffectUnionType.Enemy)
                    mask = (CharacterUnion)~((int)mask);
                CharacterSkillSlot slot = new CharacterSkillSlot();
                // An index of -1 and a null third argument are passed, so this slot is built apart
                // from any character's regular skill list.
                slot.InitData(Client.Me.Artifact.MainSkill, -1, null);
                slot.skillObject = skillPrefab;
                // Sets the starting cooldown to half of CD. For example, a CD of 20 starts at 10.
                slot.currentCD = slot.CD / 2;

                SkillInfo skillInfo = new SkillInfo(slot.args, mask);
                // The skill is credited to whichever hero is currently controlled when this runs.
                skillInfo.user = Hero.currentControledHero;
                slot.skillInfo = skillInfo;
                gameUIInterface.InitArtifactSkill(slot, Client.Me.Artifact);
                slot.isActive = true;
                slot.unlocked = true;
            }
            else
            {
                gameUIInterface.InitArtifactSkill(null, null);
            }
        }
        /// <summary>
        /// Follows the same steps as SpawnArtifactSkill, but for the opponent's artifact.
        /// </summary>
        public virtual void SpawnEnemyArtifactSkill()
        {
            if(Client.Game.EnemyArtifact!=null)
            {
                string prefab = Client.Game.EnemyArtifact.MainSkill.Data.Prefab;
                SkillBase skillPrefab = GameObjectUtility.LoadSkillFromUpdate(prefab);
                // Pow(2, 2) gives the bit value 4, or ~4 after the enemy-type inversion below.
                CharacterUnion mask = (CharacterUnion)((int)Mathf.Pow(2, 2));
                if (skillPrefab.affectUnionType == AffectUnionType.Enemy)
                    mask = (CharacterUnion)~((int)mask);
                CharacterSkillSlot slot = new CharacterSkillSlot();
                slot.InitData(Client.Game.EnemyArtifact.MainSkill, -1, null);
                slot.skillObject = skillPrefab;
                slot.currentCD = slot.CD / 2;

                SkillInfo skillInfo = new SkillInfo(slot.args, mask);
                // This requires at least one entry in arenaEnemies, since the first one becomes
                // the skill's user.
                skillInfo.user = ArenaEnemy.arenaEnemies[0];
                slot.skillInfo = skillInfo;
                gameUIInterface.InitEnemyArtifactSkill(slot, Client.Game.EnemyArtifact);
                slot.isActive = true;
                slot.unlocked = true;
            }
            else
            {
                gameUIInterface.InitEnemyArtifactSkill(null, null);
            }
        }
        
        public virtual void GameWin(CharacterCom c)
        {

        }

        public virtual void GameFail()
        {

        }

        public virtual void GameTimeUp()
        {

        }
        public virtual void GameWinDelay()
        {
        }
        public virtual void GameFailDelay()
        {
        }
        public virtual void GameTimeUpDelay()
        {

        }
        /// <summary>
        /// The base mode returns 1, and subclasses can override it.
        /// </summary>
        public virtual float SkillCdReduce
        {
            get
            {
                return 1f;
            }
        }
        public void StartCoroutine(IEnumerator coroutine)
        {
            gameManager.StartCoroutine(coroutine);
        }
        /// <summary>
        /// The caller must use the returned instance after this sets gameManager on it.
        /// </summary>
        public static GameModeBase ChooseGameMode(GameManager gameManager,GameMode mode)
        {
            GameModeBase logic = null;
            switch (mode)
            {
                case GameMode.Campaign:
                    // Defense mode applies only to a plain CampaignInfo, not a GuildCampaignInfo,
                    // whose level mode is not Normal. Every other Campaign map uses
                    // GameModeCampaign.
                    if (Client.Game.MapInfo is CampaignInfo &&
                        !(Client.Game.MapInfo is GuildCampaignInfo) &&
                        (Client.Game.MapInfo as CampaignInfo).Data.LevelMode != LevelMode.Normal
                        )
                        logic = new GameModeDefense();
                    else
                        logic = new GameModeCampaign();
                    break;
                case GameMode.Trial:
                    logic = new GameModeCampaign();
                    break;
                case GameMode.Arena:
                // Arena, Mine and EvilArena all share the arena logic, just as the two boss modes
                // below share one class.
                case GameMode.Mine:
                case GameMode.EvilArena:
                    logic = new GameModeArena();
                    break;
                case GameMode.GuildAcross:
                    logic = new GameModeGuildAcross();
                    break;
                case GameMode.MeleePVP:
                    logic = new GameModeMelee();
                    break;
                case GameMode.WorldBoss:
                case GameMode.GuildBoss:
                    logic = new GameModeFakeWorldBoss();
                    break;
                case GameMode.Conquest:
                    logic = new GameModeConquest();
                    break;
                case GameMode.Tutorial:
                    logic = new Tutorial.GameModeTutorial();
                    break;
                case GameMode.Glory:
                    logic = new GameModeGlory();
                    break;
                default:
                    break;
            }
            logic.gameManager = gameManager;
            return logic;
        }
    }
}
