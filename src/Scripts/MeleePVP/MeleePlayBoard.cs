/*
 * Drives the in-match melee PVP HUD. Awake registers the board as GameModeBase.gameUIInterface, so
 * game code pushes hero, health, score, skill, artifact and kill events into it through the
 * interface methods. Each event updates the MyTeam or EnemyTeam icon arrays, the shared hero skill
 * bar or the pooled kill tips. Update redraws the clock every frame. Start shows the auto button
 * and hides the view-mode panel. ShowWatchMode reverses both once the local player can only watch.
 */
namespace UI
{
    using Game;
    using GameClient;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class MeleePVPPlayBoard : MonoBehaviour, IMeleeUI, IGameUI
    {
        public GameObject goThis;
        public UILabel TimeLabel;
        public GameObject TimeOutTip;
        public MeleePVPPlayerIcon[] MyTeam;
        public MeleePVPPlayerIcon[] EnemyTeam;
        public UISprite[] sprHeroSkills;
        public UISprite[] sprHeroSkillsFrame;
        public SkillButton[] skiHeroSkills;
        public GameObject goViewMode;
        public AutoButton autoButton;
        public MeleePVPKillTip killTip;
        public SkillButton skiArtifact;
        public CommonArtifactIcon artifactIcon;
        public BuffIcon buffMe;
        public BuffIcon buffEnemy;
        /// <summary>
        /// Holds clones of killTip created by ShowKillTip. They are reused whenever their widget
        /// alpha has dropped to zero.
        /// </summary>
        private List<MeleePVPKillTip> tipList = new List<MeleePVPKillTip>();

        private void Awake()
        {
            // Runs before Start, so the board is registered as the game UI even though its root
            // stays hidden until ShowPlayUI(true).
            GameModeBase.gameUIInterface = this;
            this.goThis.SetActive(false);
        }

        private void Start()
        {
            this.goViewMode.SetActive(false);
            this.autoButton.gameObject.SetActive(true);
            this.InitMyBuff();
        }

        private void Update()
        {
            this.UpdateTime();
        }

        private void UpdateTime()
        {
            int num = UIInterface.CurrentTime();
            this.TimeLabel.text = CommonUtil.GetSimpleFormatTime(num);
            // The tip is visible whenever the time value divided by 1000 (0x3e8) leaves a
            // remainder of at most 20. For example, 5010 leaves 10 and shows it, while 5500 leaves
            // 500 and hides it. The activeInHierarchy checks avoid calling SetActive on every
            // frame.
            if ((num % 0x3e8) <= 20)
            {
                if (!this.TimeOutTip.activeInHierarchy)
                {
                    this.TimeOutTip.SetActive(true);
                }
            }
            else if (this.TimeOutTip.activeInHierarchy)
            {
                this.TimeOutTip.SetActive(false);
            }
        }

        public void InitHeroSkill(int slotId, CharacterSkillSlot skillInfo)
        {
            this.skiHeroSkills[slotId].skillInfo = skillInfo;
        }

        private void InitMyBuff()
        {
            // Icons are laid out to the left of the template, at x = -(i * icon width * 1.25).
            // With a width of 40, index 2 sits at -100. The offset uses the list index, so a buff
            // with IsShowInGame false leaves its position empty.
            List<BuffInfo> myBuffs = GameClient.Client.Buff.MyBuffs;
            if (myBuffs != null)
            {
                for (int i = 0; i < myBuffs.Count; i++)
                {
                    if (myBuffs[i].Data.IsShowInGame)
                    {
                        BuffIcon icon = BuffIcon.Instantiate(this.buffMe, new Vector3((float) (-(i * this.buffMe.imgIcon.width) * 1.25f), 0f, 0f));
                        icon.SetData(myBuffs[i]);
                    }
                }
            }
        }

        private void InitEnemyBuff(TeamInfo enemyTeam)
        {
            // Mirrors InitMyBuff, but offsets are positive, so enemy buffs extend to the right of
            // the buffEnemy template.
            List<BuffInfo> buffInfos = enemyTeam.BuffInfos;
            if (buffInfos != null)
            {
                for (int i = 0; i < buffInfos.Count; i++)
                {
                    if (buffInfos[i].Data.IsShowInGame)
                    {
                        BuffIcon icon = BuffIcon.Instantiate(this.buffEnemy, new Vector3((float) ((i * this.buffEnemy.imgIcon.width) * 1.25f), 0f, 0f));
                        icon.SetData(buffInfos[i]);
                    }
                }
            }
        }

        public void UnlockSkill(int heroIndex)
        {
            // Ends the cooldown display on the SkillActionCDShow singleton, whatever heroIndex is
            // given.
            SkillActionCDShow.instance.OffCD();
        }

        public void InitHeroHpProgress(int heroIndex, CharacterHealth characterHealth, bool isEnemy)
        {
            if (isEnemy)
            {
                // An index at or past the team array length is dropped silently. The same guard
                // appears in SetHeroInfo, HeroDied and InitScore.
                if (heroIndex >= this.EnemyTeam.Length)
                {
                    return;
                }
                this.EnemyTeam[heroIndex].SetHp(characterHealth);
            }
            else
            {
                if (heroIndex >= this.MyTeam.Length)
                {
                    return;
                }
                this.MyTeam[heroIndex].SetHp(characterHealth);
            }
        }

        public void InitHeroSkill(int heroIndex, int slotId, CharacterSkillSlot skillInfo)
        {
            // Forwards to the two-argument overload, so the skill is stored in the shared skill
            // bar by slotId regardless of heroIndex.
            this.InitHeroSkill(slotId, skillInfo);
        }

        public void InitTeamSkill(CharacterSkillSlot skillInfo)
        {
        }

        public void InitArtifactSkill(CharacterSkillSlot skillInfo, ArtifactInfo artifactInfo)
        {
            // A null skillInfo hides the artifact button. Otherwise artifactInfo must be non-null,
            // because its MainSkill supplies the cooldown.
            if (skillInfo != null)
            {
                this.skiArtifact.gameObject.SetActive(true);
                this.skiArtifact.skillInfo = skillInfo;
                this.artifactIcon.SetData(artifactInfo);
                this.skiArtifact.cdTime = artifactInfo.MainSkill.CDTime;
            }
            else
            {
                this.skiArtifact.gameObject.SetActive(false);
            }
        }

        public void InitEnemyArtifactSkill(CharacterSkillSlot skillInfo, ArtifactInfo artifactInfo)
        {
        }

        public void SetHeroInfo(HeroInfo heroInfo, int heroIndex, bool isEnemy)
        {
            if (isEnemy)
            {
                if (heroIndex >= this.EnemyTeam.Length)
                {
                    return;
                }
                this.EnemyTeam[heroIndex].SetHero(heroInfo);
                // Resets the portrait to white, which undoes the gray that HeroDied applies.
                this.EnemyTeam[heroIndex].HeroIcon.sprIcon.color = Color.white;
            }
            else
            {
                if (heroIndex >= this.MyTeam.Length)
                {
                    return;
                }
                this.MyTeam[heroIndex].SetHero(heroInfo);
                this.MyTeam[heroIndex].HeroIcon.sprIcon.color = Color.white;
                // Only the local team's first hero fills the skill bar. heroInfo.Skills needs at
                // least as many entries as sprHeroSkills, and sprHeroSkillsFrame and skiHeroSkills
                // are indexed in parallel with it.
                if (heroIndex == 0)
                {
                    for (int i = 0; i < this.sprHeroSkills.Length; i++)
                    {
                        this.sprHeroSkills[i].atlas = UIData.GetUIAtlas(heroInfo.Skills[i].Data.Icon.AtlasName);
                        this.sprHeroSkills[i].spriteName = heroInfo.Skills[i].Data.Icon.SpriteName;
                        // Unlocked skills get their cooldown and are activated. Locked skills have
                        // their icon and frame grayed and their button put into the same state
                        // used when the hero dies.
                        if (heroInfo.Skills[i].Unlocked)
                        {
                            this.skiHeroSkills[i].cdTime = heroInfo.Skills[i].Data.CDTime;
                            this.skiHeroSkills[i].SetSkillActive(true);
                        }
                        else
                        {
                            this.sprHeroSkills[i].color = UIData.Gray;
                            this.sprHeroSkillsFrame[i].color = UIData.Gray;
                            this.skiHeroSkills[i].ThisDied();
                        }
                        this.skiHeroSkills[i].info = heroInfo.Skills[i];
                    }
                }
            }
        }

        public void HeroDied(int heroIndex, bool isEnemy)
        {
            if (isEnemy)
            {
                if (heroIndex >= this.EnemyTeam.Length)
                {
                    return;
                }
                this.EnemyTeam[heroIndex].HeroIcon.sprIcon.color = UIData.Gray;
            }
            else
            {
                if (heroIndex >= this.MyTeam.Length)
                {
                    return;
                }
                this.MyTeam[heroIndex].HeroIcon.sprIcon.color = UIData.Gray;
            }
        }

        public void ShowWatchMode()
        {
            // Grays the leader portrait and every skill slot. The view-mode panel then replaces
            // the auto button, and the auto button's hint is switched off.
            this.MyTeam[0].HeroIcon.sprIcon.color = UIData.Gray;
            for (int i = 0; i < this.sprHeroSkills.Length; i++)
            {
                this.sprHeroSkills[i].color = UIData.Gray;
                this.sprHeroSkillsFrame[i].color = UIData.Gray;
                this.skiHeroSkills[i].ThisDied();
            }
            this.goViewMode.SetActive(true);
            this.autoButton.gameObject.SetActive(false);
            this.autoButton.SetHintState(false);
        }

        public void ShowKillTip(FakeMeleePlayer player, FakeMeleePlayer killedPlayer, CharacterCom kill, CharacterCom beKilled, string info)
        {
            // Calls ShowUp on every visible pooled tip and on the template, which has to happen
            // before a slot is chosen for the new kill. The template's alpha is only checked after
            // its own ShowUp has run.
            if (this.tipList != null)
            {
                foreach (MeleePVPKillTip tip in this.tipList)
                {
                    if (tip.widThis.alpha > 0f)
                    {
                        tip.ShowUp();
                    }
                }
            }
            if (this.killTip.widThis.alpha > 0f)
            {
                this.killTip.ShowUp();
            }
            // Slot choice: the template is used if it is fully transparent. Otherwise the first
            // pooled clone with alpha at or below zero is used. If neither is free, a new clone is
            // made.
            if (this.killTip.widThis.alpha == 0f)
            {
                this.killTip.ShowTip(player, killedPlayer, kill, beKilled, info);
            }
            else if (this.tipList != null)
            {
                bool flag = false;
                foreach (MeleePVPKillTip tip2 in this.tipList)
                {
                    if (tip2.widThis.alpha <= 0f)
                    {
                        tip2.ShowTip(player, killedPlayer, kill, beKilled, info);
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    // A new clone is parented next to the template with its local scale reset to
                    // one, then added to tipList for later reuse.
                    MeleePVPKillTip tip3 = UnityEngine.Object.Instantiate<MeleePVPKillTip>(this.killTip, this.killTip.transform.parent.position, Quaternion.identity);
                    tip3.transform.parent = this.killTip.transform.parent;
                    tip3.transform.localScale = Vector3.one;
                    tip3.ShowTip(player, killedPlayer, kill, beKilled, info);
                    this.tipList.Add(tip3);
                }
            }
            else
            {
                MeleePVPKillTip tip4 = UnityEngine.Object.Instantiate<MeleePVPKillTip>(this.killTip, this.killTip.transform.parent.transform.position, Quaternion.identity);
                tip4.ShowTip(player, killedPlayer, kill, beKilled, info);
                this.tipList.Add(tip4);
            }
        }

        public void InitScore(int index, FakeMeleePlayer player, bool isEnemy)
        {
            if (isEnemy)
            {
                if (index >= this.EnemyTeam.Length)
                {
                    return;
                }
                this.EnemyTeam[index].SetPlayer(player);
            }
            else
            {
                if (index >= this.MyTeam.Length)
                {
                    return;
                }
                this.MyTeam[index].SetPlayer(player);
            }
        }

        public void InitEnemyVipBuff(TeamInfo enemyTeam)
        {
            this.InitEnemyBuff(enemyTeam);
        }

        public void SelectHero(int heroIndex)
        {
            Debug.LogError("未实现");
        }

        public void GetPackage()
        {
        }

        /// <summary>
        /// Toggles the root object that Awake hid.
        /// </summary>
        public void ShowPlayUI(bool show)
        {
            this.goThis.gameObject.SetActive(show);
        }
    }
}
