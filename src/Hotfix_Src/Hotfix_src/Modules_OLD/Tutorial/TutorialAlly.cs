/*
 * Tutorial companion character. On Awake it hooks the death event and the skill-name HUD text, and
 * on Start it announces its spawn. Its health bar is always blue. SetPrefabToTutorialAlly attaches
 * the component to a prefab and sets it up as a player-side ally using the generic AIBase, with
 * automatic pathing and skill use.
 */
using GameClient;
using UnityEngine;

namespace Tutorial
{
    public class TutorialAlly : Game.CharacterCom
    {
        protected override void Awake()
        {
            base.Awake();

            characterHealth.doDeath += HandleOnDeath;
            characterSkill.OnSkillPrepare += (info, slot) =>
            {
                Game.HUDText.Spawn(Singleton<Game.GameObjectManager>.Ins.hudSkillNameAlly, characterSkill.mountPointsDic[Game.MountPointType.Body], slot.clientInfo.Data.Name);
            };
        }

        public override void OnApplyHeroInfo(HeroInfo heroInfo, bool applyIntensity)
        {
            Game.HUDProgressBase hp = characterHealth.hud.InitProgress(heroInfo, Singleton<Game.GameObjectManager>.Ins.progressHUDPrefab, false);
            hp.ChangeProgressColor(Game.HUDProgressBase.Blue);
        }

        void Start()
        {
            Singleton<Game.GameEvent>.Ins.OnCharacterSpawn(typeof(TutorialAlly), this);
        }

        void HandleOnDeath(Game.CharacterCom murderer)
        {
            // Passes its own type so listeners can tell tutorial allies apart from heroes.
            Singleton<Game.GameEvent>.Ins.OnCharacterDead(typeof(TutorialAlly), this, murderer);
        }

        public static TutorialAlly SetPrefabToTutorialAlly(GameObject g)
        {
            TutorialAlly ally = g.AddComponent<TutorialAlly>();

            Game.LayerManager layerMgr = Game.LayerManager.ins;
            g.tag = layerMgr.playerTag;
            Game.LayerManager.SetLayerRecursion(g, layerMgr.player);
            ally.characterAttack.allyLayer = layerMgr.player;
            ally.characterAttack.attackLayer = layerMgr.enemy;

            ally.characterHealth.dropAfterDeath = true;
            ally.characterHealth.enemySelectedTrigger.gameObject.SetActive(false);
            ally.characterAi.InitAI(new Game.AIBase(ally.characterAi));
            ally.characterAi.AutoFindPath = true;
            ally.characterAi.AutoUseSkill = true;
            // Union bit 1 (value 2), the same as the heroes', with every other bit treated as
            // enemy.
            ally.characterState.union = (Game.CharacterUnion)Mathf.Pow(2, 1);
            ally.characterAttack.allyUnion = ally.characterState.union;
            ally.characterAttack.enemyUnion = (Game.CharacterUnion)~(int)ally.characterAttack.allyUnion;
            // -1 sets every bit, so the agent may use every NavMesh area, unlike the heroes' mask
            // of 7.
            ally.characterControl.agent.areaMask = -1;
            ally.c.EnableGameCharacterCom();
            return ally;
        }
    }
}
