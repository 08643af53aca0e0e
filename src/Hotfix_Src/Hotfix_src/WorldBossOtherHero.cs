/*
 * Character for another player's hero in a world-boss fight. It shows skill names and raises the
 * global spawn and death events, but unlike Hero it updates no team UI on death.
 * SetPrefabToWorldBossOtherPlayer puts it on the player layer with its own union bit and automatic
 * AI. As a result it sides with the local heroes against characters on union bit 15.
 */
using GameClient;
using UnityEngine;
using XLua;

namespace Game
{
    public class WorldBossOtherHero : CharacterCom
    {
        protected override void Awake()
        {
            base.Awake();
            
            characterSkill.OnSkillPrepare += (info, slot) =>
            {
                HUDText.Spawn(Singleton<GameObjectManager>.Ins.hudSkillNameAlly, characterSkill.mountPointsDic[MountPointType.Body], slot.clientInfo.Data.Name);
            };
            characterHealth.doDeath += OnDeath;
        }

        void OnDeath(CharacterCom murderer)
        {
            Singleton<GameEvent>.Ins.OnCharacterDead(typeof(WorldBossOtherHero), this, murderer);
        }

        void Start()
        {
            Singleton<GameEvent>.Ins.OnCharacterSpawn(typeof(WorldBossOtherHero), this);            
        }

        public override void OnApplyHeroInfo(HeroInfo heroInfo, bool applyIntensity)
        {
            characterHealth.hud.InitProgress(heroInfo, Singleton<GameObjectManager>.Ins.progressHUDPrefab, false).ChangeProgressColor(HUDProgressBase.Blue);         
        }

        public void SetNickName(string name)
        {
            characterHealth.hud.InitNickName(name);
        }

        public static WorldBossOtherHero SetPrefabToWorldBossOtherPlayer(GameObject g)
        {
            var obj = g.AddComponent<WorldBossOtherHero>();

            var layerMgr = LayerManager.ins;
            g.tag = layerMgr.playerTag;
            LayerManager.SetLayerRecursion(g, layerMgr.player);
            obj.characterAttack.allyLayer = layerMgr.player;
            obj.characterAttack.attackLayer = layerMgr.enemy;
            // Bit 2 (value 4) keeps it apart from the local heroes' bit 1, while its ally mask of
            // every bit but 15 still covers them.
            obj.characterState.union = (CharacterUnion)Mathf.Pow(2, 2);
            CharacterUnion enemyUnion = (CharacterUnion)Mathf.Pow(2, 15);
            obj.characterAttack.allyUnion = (CharacterUnion)(~(int)enemyUnion);
            // Only bit 15 (32768) is hostile, matching the enemy union heroes get in WorldBoss
            // mode.
            obj.characterAttack.enemyUnion = enemyUnion;
            obj.characterHealth.dropAfterDeath = true;
            obj.characterAi.InitAI(new AIBase(obj.characterAi));
            obj.characterAi.AutoFindPath = true;
            // Skill dodging is off, as it is for heroes in WorldBoss mode.
            obj.characterAi.AutoAvoidSkill = false;
            obj.characterAi.AutoUseSkill = true;
            obj.characterHealth.enemySelectedTrigger.gameObject.SetActive(false);
 
            // Mask 7 limits the agent to NavMesh areas 0, 1 and 2, as for the heroes.
            obj.characterControl.agent.areaMask = 7;//走路层
            obj.c.EnableGameCharacterCom();

            return obj;
        }
    }
}
