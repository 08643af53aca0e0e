/*
 * Player-side hero component. On Awake it hooks its death and skill-announce events, and on Start
 * it announces its spawn and registers its info and health with the game UI. A static field
 * records which hero the player currently controls. SetControled hands control over and recolours
 * the health bars so the controlled hero shows green and the others blue.
 */
using GameClient;
using UnityEngine;

namespace Game
{
    public partial class Hero : CharacterCom
    {
        /// <summary>
        /// Shared by all heroes and assigned only through SetControled.
        /// </summary>
        public static Hero currentControledHero;

        public bool isControled
        {
            get
            {
                return currentControledHero == this;
            }
        }

        int m_Index;

        public int index
        {
            get
            {
                return m_Index;
            }
            set
            {
                m_Index = value;
            }
        }

         protected override void Awake()
        {
            base.Awake();

            characterHealth.doDeath += HandleOnDeath;
            characterSkill.OnSkillPrepare += (info, slot) =>
            {
                HUDText.Spawn(Singleton<GameObjectManager>.Ins.hudSkillNameAlly, characterSkill.mountPointsDic[MountPointType.Body], slot.clientInfo.Data.Name);
            };
        }

        public override void OnApplyHeroInfo(HeroInfo heroInfo, bool applyIntensity)
        {
            HUDProgressBase hpInstance = characterHealth.hud.InitProgress(heroInfo, Singleton<GameObjectManager>.Ins.progressHUDPrefab, false);
            // Index 0 starts green and every other index blue, so index must be assigned before
            // this runs.
            hpInstance.ChangeProgressColor(index == 0 ? HUDProgressBase.Green : HUDProgressBase.Blue);    
        }

        public void SetNickName(string name)
        {
            characterHealth.hud.InitNickName(name);
        }

        void Start()
        {
            Singleton<GameEvent>.Ins.OnCharacterSpawn(typeof(Hero), this);
            GameModeBase.gameUIInterface.SetHeroInfo(characterState.heroInfo, index, false);
            GameModeBase.gameUIInterface.InitHeroHpProgress(index, characterHealth, false);

            // Heroes that start before the match has begun are put into the Faint state.
            if (!GameManager.ins.gameStarted)
            {
                characterState.ProcessEvent(CharacterFSM.Event.Faint, null);
            }

            characterRenderer.SetAsPlayer();
        }

        void HandleOnDeath(CharacterCom murderer)
        {
            Singleton<GameEvent>.Ins.OnCharacterDead(typeof(Hero), this, murderer);

            // Hides the rune panel only when it is showing this hero.
            if (Singleton<SkillRune>.Ins.currentRuneBase != null)
            {
                if (Singleton<SkillRune>.Ins.currentRuneBase.hero.characterHealth == characterHealth)
                {
                    Singleton<SkillRune>.Ins.Hide();
                }
            }

            GameModeBase.gameUIInterface.HeroDied(index, false);
        }

        public void SetControled()
        {
            // Turns the previous hero's bar blue before this one takes over and goes green.
            if (currentControledHero != null)
            {
                currentControledHero.OnUnSetControled();
            }
            currentControledHero = this;
            Singleton<ControlledHero>.Ins.SetTarget(transform);

            characterHealth.hud.mHPProgress.ChangeProgressColor(HUDProgressBase.Green);
        }

        void OnUnSetControled()
        {
            characterHealth.hud.mHPProgress.ChangeProgressColor(HUDProgressBase.Blue);
        }

        public void ShowHero(bool isShow)
        {
            gameObject.SetActive(isShow);
        }
    }
}
