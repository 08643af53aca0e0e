/*
 * Runs the battle HUD of a glory match for two sides: in teams, index 0 is the player and index 1
 * the enemy. Awake stores the instance in the static Ins and in Game.GameModeBase.gameUIInterface,
 * then hides goThis. OnEnable fills both team panels from Client.Glory and spawns buff icons, and
 * Update refreshes the timer every frame. The interface methods let outside code bind health bars
 * and skill slots, refresh portraits and scores, and gray out dead heroes. Hero slot 0 is the
 * leader, who owns the skill bar; slots 1 and 2 feed the two suite skill buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class GloryPlayBoard : MonoBehaviour, Game.IGloryUI, Game.IGameUI
    {
        public GameObject goThis;
        /// <summary>
        /// Indexed as 0 for the player's side and 1 for the enemy in IniHeroInfo, SetHeroInfo and
        /// the bool overloads.
        /// </summary>
        public UIGloryTeam[] teams;
    
        public UILabel TimeLabel;
        public GameObject TimeOutTip;

        /// <summary>
        /// The leader's skill buttons. Loops index them in step with sprHeroSkills, up to
        /// sprHeroSkills.Length, so this array and sprHeroSkillsFrame need at least that many
        /// entries.
        /// </summary>
        public SkillButton[] skiHeroSkills;
        public SkillButton skiSuiteSkill0;
        public SkillButton skiSuiteSkill1;
        public UISprite[] sprHeroSkills;
	    public UISprite[] sprHeroSkillsFrame;
    
	    public UISprite sprSuite0;
        public UISprite sprSuite0Frame;
        public UISprite sprSuiteSkill0;

        /// <summary>
        /// Local Y positions for the third hero slot, chosen near the end of IniTeamInfo: upY when
        /// slot 1 is empty and slot 2 filled at that point, initY otherwise.
        /// </summary>
        public float initY = -343;
        public float upY = -140;
        public UISprite sprSuite1;
        public UISprite sprSuite1Frame;
        public UISprite sprSuiteSkill1;

        /// <summary>
        /// 显示敌方和玩家荣耀值的Label
        /// </summary>
        public UILabel EnemyIntegral;
        public UILabel PlayerIntegral;
        public UILabel EnemyDeath;
        public UILabel PlayerDeath;
        public UILabel playerScore;
        public UILabel enemyScore;

        public SkillButton MeArtifactSkill;
        public SkillButton EnemyArtifactSkill;
        public CommonArtifactIcon MeArtifactIcon;
        public CommonArtifactIcon EnemyArtifactIcon;

        //角色buff列表
        public BuffIcon buffMe;
        public BuffIcon buffEnemy;

        /// <summary>
        /// Set in Awake, so it refers to the last board that woke.
        /// </summary>
        public static GloryPlayBoard Ins;
        void Awake()
        {
            Ins = this;
            // Registering here lets game-mode code reach this board through the shared interface
            // before it is shown. goThis starts hidden until ShowPlayUI(true).
            Game.GameModeBase.gameUIInterface = this;
            goThis.SetActive(false);
        }

        /// <summary>
        /// Runs on every enable. It reads Client.Glory.GloryInfo.EnemyPlayer and its Team, which
        /// must already be set.
        /// </summary>
        void OnEnable()
        {
            IniHeroInfo();

            //添加BUFF
            InitMyBuff();
            InitEnemyBuff(Client.Glory.GloryInfo.EnemyPlayer.Team);
        }


        void Update()
        {
            UpdateTime();
        }

        /// <summary>
        /// Initializes the skill buttons.
        /// </summary>
        public void IniHeroInfo()
        {
            IniTeamInfo(0, Client.Me, Client.Glory.Team);
            IniTeamInfo(1, Client.Glory.GloryInfo.EnemyPlayer, Client.Glory.GloryInfo.EnemyPlayer.Team);
            
        }

        /// <summary>
        /// Fills one side's panel from _player and _info. Both score labels are rewritten on every
        /// call, whatever _index is.
        /// </summary>
        public void IniTeamInfo(int _index, PlayerInfo _player, TeamInfo _info)
        {
            var heros  = _info.Heros;
            playerScore.text = Client.Glory.Score.ToString();
            enemyScore.text = Client.Glory.GloryInfo.EnemyPlayer.Score.ToString();
            // 选人阶段太久了，跳过的话客户端创建的队伍的阵型信息就错乱了
            if (heros.Count >= 3 && heros[1] == null && heros[2] != null)
            {
                heros[1] = heros[2];
                heros[2] = null;
            }

            // Every slot is hidden first and shown again only for a non-null hero within
            // heros.Count. Empty slots, and slots past the list, stay hidden. The count comes from
            // goActive, so sprIcon, sprFrame, labLevel and colButton need at least as many
            // entries.
            for (int i = 0; i < teams[_index].goActive.Length; i++)
            {
                teams[_index].goActive[i].SetActive(false);
                if (i < heros.Count && heros[i] != null)
                {
                    HeroIcon icon = heros[i].GetIcon();
                    teams[_index].goActive[i].SetActive(true);
                    teams[_index].sprIcon[i].atlas = UIData.GetUIAtlas(icon.Content.AtlasName);
                    teams[_index].sprIcon[i].spriteName = icon.Content.SpriteName;
                    teams[_index].sprFrame[i].atlas = UIData.GetUIAtlas(icon.Frame.AtlasName);
                    teams[_index].sprFrame[i].spriteName = icon.Frame.SpriteName;
                    teams[_index].labLevel[i].text = heros[i].Level.ToString();
                    teams[_index].colButton[i].enabled = true;
                }
            }


            teams[_index].labPlayerName.text = _player.Nickname;
            teams[_index].labPlayerLevel.text = _player.Level.ToString();

            // 显示合体技能，如果没有合体技能就隐藏它
            if (_info.ComboSkill == null)
            {
                if(teams[_index].sprTeamSkill.gameObject.activeSelf)
                {
                    teams[_index].sprTeamSkill.gameObject.SetActive(false);
                }
            }
            else
            {
                ComboSkillInfo skillInfo = _info.ComboSkill;
                teams[_index].sprTeamSkill.atlas = UIData.GetUIAtlas(skillInfo.Skill.Data.Icon.AtlasName);
                teams[_index].sprTeamSkill.spriteName = skillInfo.Skill.Data.Icon.SpriteName;
                teams[_index].skiTeamSkill.cdTime = skillInfo.Skill.Data.CDTime;
                if(!teams[_index].sprTeamSkill.gameObject.activeSelf)
                {
                    teams[_index].sprTeamSkill.gameObject.SetActive(true);
                }
            }

            // 选人阶段太久了，跳过的话客户端创建的队伍的阵型信息就错乱了
            if (heros.Count >= 3)
            {
                if (_info.Heros[1] == null && _info.Heros[2] != null)
                {
                    teams[_index].goActive[2].transform.SetLocalPositionY(upY);
                }
                else
                {
                    teams[_index].goActive[2].transform.SetLocalPositionY(initY);
                }
            }

            // 玩家自己的队伍需要额外显示技能栏
            if (_index == 0)
            {
                for (int i = 0, max = sprHeroSkills.Length; i < max; i++)
                {
                    sprHeroSkills[i].atlas = UIData.GetUIAtlas(Client.Game.GameInfo.Team.Leader.Data.Skills[i].Icon.AtlasName);
                    sprHeroSkills[i].spriteName = Client.Game.GameInfo.Team.Leader.Data.Skills[i].Icon.SpriteName;
                    skiHeroSkills[i].info = Client.Game.GameInfo.Team.Leader.Skills[i];
                    // A locked skill gets no cooldown: its icon and frame turn gray and ThisDied
                    // puts its button into the dead state.
                    if (Client.Game.GameInfo.Team.Leader.Skills[i].Unlocked)
                    {
                        skiHeroSkills[i].cdTime = Client.Game.GameInfo.Team.Leader.Skills[i].CDTime;
                    }
                    else
                    {
                        sprHeroSkills[i].color = UIData.Gray;
                        sprHeroSkillsFrame[i].color = UIData.Gray;
                        skiHeroSkills[i].ThisDied();
                    }
                }

                // Works on a copy of the list. With fewer than two entries the first suite slot is
                // hidden. With two or more entries and a null at index 1, the slot is left as it
                // was.
                List<HeroInfo> heroInfos = new List<HeroInfo>(_info.Heros);
                if (heroInfos.Count >= 2)
                {
                    if (heroInfos[1] != null)
                    {
                        // MainSkill indexes both the hero's Skills (for the cooldown) and
                        // Data.Skills (for the icon).
                        skiSuiteSkill0.cdTime = heroInfos[1].Skills[heroInfos[1].MainSkill].CDTime;
                        skiSuiteSkill0.skillIndex = heroInfos[1].MainSkill;
                        sprSuite0.gameObject.SetActive(true);
                        HeroIcon icon = heroInfos[1].GetIcon();
                        sprSuite0.atlas = UIData.GetUIAtlas(icon.Content.AtlasName);
                        sprSuite0.spriteName = icon.Content.SpriteName;
                        sprSuite0Frame.atlas = UIData.GetUIAtlas(icon.Frame.AtlasName);
                        sprSuite0Frame.spriteName = icon.Frame.SpriteName;
                        sprSuiteSkill0.enabled = true;
                        sprSuiteSkill0.atlas = UIData.GetUIAtlas(heroInfos[1].Data.Skills[heroInfos[1].MainSkill].Icon.AtlasName);
                        sprSuiteSkill0.spriteName = heroInfos[1].Data.Skills[heroInfos[1].MainSkill].Icon.SpriteName;
                    }
                }
                else
                {
                    sprSuiteSkill0.enabled = false;
                    sprSuite0.gameObject.SetActive(false);
                }

                // Same rule for the second suite slot, using index 2 and needing at least three
                // entries.
                if (heroInfos.Count >= 3)
                {
                    if (heroInfos[2] != null)
                    {
                        skiSuiteSkill1.cdTime = heroInfos[2].Skills[heroInfos[2].MainSkill].CDTime;
                        skiSuiteSkill1.skillIndex = heroInfos[2].MainSkill;
                        sprSuite1.gameObject.SetActive(true);
                        HeroIcon icon = heroInfos[2].GetIcon();
                        sprSuite1.atlas = UIData.GetUIAtlas(icon.Content.AtlasName);
                        sprSuite1.spriteName = icon.Content.SpriteName;
                        sprSuite1Frame.atlas = UIData.GetUIAtlas(icon.Frame.AtlasName);
                        sprSuite1Frame.spriteName = icon.Frame.SpriteName;
                        sprSuiteSkill1.enabled = true;
                        sprSuiteSkill1.atlas = UIData.GetUIAtlas(heroInfos[2].Data.Skills[heroInfos[2].MainSkill].Icon.AtlasName);
                        sprSuiteSkill1.spriteName = heroInfos[2].Data.Skills[heroInfos[2].MainSkill].Icon.SpriteName;
                    }
                }
                else
                {
                    sprSuiteSkill1.enabled = false;
                    sprSuite1.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Called every frame from Update. TimeOutTip is shown whenever CurrentTime() modulo 1000
        /// is 20 or less. For example, 5015 gives 15 and shows it, while 5500 gives 500 and hides
        /// it. SetActive runs only when the state differs.
        /// </summary>
        void UpdateTime()
        {
            TimeLabel.text = CommonUtil.GetSimpleFormatTime(Game.UIInterface.CurrentTime());
            /// 最后20的时候开始闪烁包围框
            if (Game.UIInterface.CurrentTime() % 1000 <= 20)
            {
                if (!TimeOutTip.activeInHierarchy)
                {
                    TimeOutTip.SetActive(true);
                }
            }
            else
            {
                if (TimeOutTip.activeInHierarchy)
                {
                    TimeOutTip.SetActive(false);
                }
            }
         }

        public void UnlockSkill(int heroIndex)
        {
        }

        /// <summary>
        /// Maps the bool to a team index: enemy to 1, own side to 0.
        /// </summary>
        public void InitHeroHpProgress(int heroIndex, Game.CharacterHealth characterHealth, bool isEnemy)
        {
            InitHeroHpProgress(heroIndex, characterHealth, isEnemy ? 1 : 0);
        }

        public void InitHeroHpProgress(int heroIndex, Game.CharacterHealth characterHealth, int teamIndex)
        {
            // Hands the health source to the bar of that hero slot on that side.
            teams[teamIndex].hudProgress[heroIndex].characterHealth = characterHealth;
        }

        /// <summary>
        /// heroIndex 0 binds the leader button at slotId. Indexes 1 and 2 bind the two suite
        /// buttons and ignore slotId. Any other value binds nothing.
        /// </summary>
        public void InitHeroSkill(int heroIndex, int slotId, Game.CharacterSkillSlot skillInfo)
        {
            switch (heroIndex)
            {
                case 0://指挥者
                    skiHeroSkills[slotId].skillInfo = skillInfo;
                    break;
                case 1:
                    skiSuiteSkill0.skillInfo = skillInfo;
                    break;
                case 2:
                    skiSuiteSkill1.skillInfo = skillInfo;
                    break;
            }
        }

        /// <summary>
        /// Only the player's team skill button gets a skill slot. The enemy's team skill button
        /// only gets a cooldown in IniTeamInfo.
        /// </summary>
        public void InitTeamSkill(Game.CharacterSkillSlot skillInfo)
        {
            teams[0].skiTeamSkill.skillInfo = skillInfo;
        }

        /// <summary>
        /// A null skillInfo hides the button. Otherwise artifactInfo supplies both the icon and the
        /// MainSkill cooldown, so it must be non-null then.
        /// </summary>
        public void InitArtifactSkill(Game.CharacterSkillSlot skillInfo, ArtifactInfo artifactInfo)
        {
            if (null != skillInfo)
            {
                MeArtifactSkill.gameObject.SetActive(true);
                MeArtifactSkill.skillInfo = skillInfo;
                MeArtifactIcon.SetData(artifactInfo);
                MeArtifactSkill.cdTime = artifactInfo.MainSkill.CDTime;
            }
            else
            {
                MeArtifactSkill.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Mirrors InitArtifactSkill for the enemy's artifact button and icon.
        /// </summary>
        public void InitEnemyArtifactSkill(Game.CharacterSkillSlot skillInfo, ArtifactInfo artifactInfo)
        {
            if (null != skillInfo)
            {
                EnemyArtifactSkill.gameObject.SetActive(true);
                EnemyArtifactSkill.skillInfo = skillInfo;
                EnemyArtifactIcon.SetData(artifactInfo);
                EnemyArtifactSkill.cdTime = artifactInfo.MainSkill.CDTime;
            }
            else
            {
                EnemyArtifactSkill.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Refreshes one portrait and resets its tint to white, undoing the gray set by HeroDied; a
        /// null heroInfo changes nothing. On the own side, slot 0 also rebuilds the leader skill
        /// bar and slots 1 or 2 the matching suite button, as IniTeamInfo does. Slot 2 re-activates
        /// sprSuite1's object; slot 1 does not re-activate sprSuite0's.
        /// </summary>
        public void SetHeroInfo(HeroInfo heroInfo, int heroIndex, bool isEnemy)
        {
            if (heroInfo != null)
            {
                HeroIcon icon = heroInfo.GetIcon();
                if(isEnemy)
                {
                    teams[1].sprIcon[heroIndex].color = Color.white;
                    teams[1].sprIcon[heroIndex].atlas = UIData.GetUIAtlas(icon.Content.AtlasName);
                    teams[1].sprIcon[heroIndex].spriteName = icon.Content.SpriteName;
                    teams[1].sprFrame[heroIndex].atlas = UIData.GetUIAtlas(icon.Frame.AtlasName);
                    teams[1].sprFrame[heroIndex].spriteName = icon.Frame.SpriteName;
                    teams[1].labLevel[heroIndex].text = heroInfo.Level.ToString();
                    teams[1].colButton[heroIndex].enabled = true;
                }
                else
                {
                    teams[0].sprIcon[heroIndex].color = Color.white;
                    teams[0].sprIcon[heroIndex].atlas = UIData.GetUIAtlas(icon.Content.AtlasName);
                    teams[0].sprIcon[heroIndex].spriteName = icon.Content.SpriteName;
                    teams[0].sprFrame[heroIndex].atlas = UIData.GetUIAtlas(icon.Frame.AtlasName);
                    teams[0].sprFrame[heroIndex].spriteName = icon.Frame.SpriteName;
                    teams[0].labLevel[heroIndex].text = heroInfo.Level.ToString();
                    teams[0].colButton[heroIndex].enabled = true;
                    if (heroIndex == 0)
                    {
                        // Colors are reset to white first, so a skill that is still locked ends up
                        // gray again below.
                        for (int i = 0, max = sprHeroSkills.Length; i < max; i++)
                        {
                            sprHeroSkills[i].color = Color.white;
                            sprHeroSkillsFrame[i].color = Color.white;
                            sprHeroSkills[i].atlas = UIData.GetUIAtlas(heroInfo.Data.Skills[i].Icon.AtlasName);
                            sprHeroSkills[i].spriteName = heroInfo.Data.Skills[i].Icon.SpriteName;
                            skiHeroSkills[i].info = heroInfo.Skills[i];
                            if (heroInfo.Skills[i].Unlocked)
                            {
                                skiHeroSkills[i].cdTime = heroInfo.Skills[i].CDTime;
                            }
                            else
                            {
                                sprHeroSkills[i].color = UIData.Gray;
                                sprHeroSkillsFrame[i].color = UIData.Gray;
                                skiHeroSkills[i].ThisDied();
                            }
                        }
                    }
                    if (heroIndex == 1)
                    {
                        sprSuite0.color = Color.white;
                        sprSuite0Frame.color = Color.white;
                        sprSuiteSkill0.color = Color.white;
                        skiSuiteSkill0.cdTime = heroInfo.Skills[heroInfo.MainSkill].CDTime;
                        skiSuiteSkill0.skillIndex = heroInfo.MainSkill;
                        HeroIcon iconInfo = heroInfo.GetIcon();
                        sprSuite0.atlas = UIData.GetUIAtlas(iconInfo.Content.AtlasName);
                        sprSuite0.spriteName = iconInfo.Content.SpriteName;
                        sprSuite0Frame.atlas = UIData.GetUIAtlas(iconInfo.Frame.AtlasName);
                        sprSuite0Frame.spriteName = iconInfo.Frame.SpriteName;
                        sprSuiteSkill0.enabled = true;
                        sprSuiteSkill0.atlas = UIData.GetUIAtlas(heroInfo.Data.Skills[heroInfo.MainSkill].Icon.AtlasName);
                        sprSuiteSkill0.spriteName = heroInfo.Data.Skills[heroInfo.MainSkill].Icon.SpriteName;
                    }
                    if (heroIndex == 2)
                    {
                        sprSuite1.color = Color.white;
                        sprSuite1Frame.color = Color.white;
                        sprSuiteSkill1.color = Color.white;
                        skiSuiteSkill1.cdTime = heroInfo.Skills[heroInfo.MainSkill].CDTime;
                        skiSuiteSkill1.skillIndex = heroInfo.MainSkill;
                        sprSuite1.gameObject.SetActive(true);
                        HeroIcon iconInfo = heroInfo.GetIcon();
                        sprSuite1.atlas = UIData.GetUIAtlas(iconInfo.Content.AtlasName);
                        sprSuite1.spriteName = iconInfo.Content.SpriteName;
                        sprSuite1Frame.atlas = UIData.GetUIAtlas(iconInfo.Frame.AtlasName);
                        sprSuite1Frame.spriteName = iconInfo.Frame.SpriteName;
                        sprSuiteSkill1.enabled = true;
                        sprSuiteSkill1.atlas = UIData.GetUIAtlas(heroInfo.Data.Skills[heroInfo.MainSkill].Icon.AtlasName);
                        sprSuiteSkill1.spriteName = heroInfo.Data.Skills[heroInfo.MainSkill].Icon.SpriteName;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the bool to a team index: enemy to 1, own side to 0.
        /// </summary>
        public void HeroDied(int heroIndex, bool isEnemy)
        {
            HeroDied(heroIndex, isEnemy ? 1 : 0);
        }

        /// <summary>
        /// Grays the portrait and disables its collider so it can no longer be clicked, on either
        /// side. Only on the own side does it also gray the linked skill controls: slot 0 the
        /// leader bar, 1 sprSuite0 and 2 sprSuite1.
        /// </summary>
        public void HeroDied(int heroIndex, int teamIndex = 0)
        {
            teams[teamIndex].sprIcon[heroIndex].color = UIData.Gray;
            teams[teamIndex].colButton[heroIndex].enabled = false;
            if(teamIndex==0)
            {
                if (heroIndex == 0)
                {
                    LeadDied();
                }
                else if (heroIndex == 1)
                {
                    Suite1Died();
                }
                else if (heroIndex == 2)
                {
                    Suite2Died();
                }
            }
        }

        /// <summary>
        /// Turns off the shared cooldown display, then grays each leader skill icon and puts its
        /// button into the dead state. The skill frames keep their color.
        /// </summary>
        public void LeadDied()
        {
            SkillActionCDShow.instance.OffCD();
            for (int i = 0; i < sprHeroSkills.Length; i++)
            {
                sprHeroSkills[i].color = UIData.Gray;
                skiHeroSkills[i].ThisDied();
            }
        }

        /// <summary>
        /// Grays only the first suite portrait and skill icon. skiSuiteSkill0 and its frame are
        /// left untouched.
        /// </summary>
        public void Suite1Died()
        {
            sprSuite0.color = UIData.Gray;
            sprSuiteSkill0.color = UIData.Gray;
        }

        public void Suite2Died()
        {
            sprSuite1.color = UIData.Gray;
            sprSuiteSkill1.color = UIData.Gray;
        }

        public static void Show()
        {
 
            // Opens the GloryPlay menu through the shared menu controller. The false and 1
            // arguments are passed through as they are.
            MenuRootController.instance.ShowMenu(MenuType.GloryPlay, false, 1);
        }

        public void SelectHero(int heroIndex)
        {
            Debug.LogError("未实现");
     
        }
        public void GetPackage()
        {
     
        }

        /// <summary>
        /// Only toggles goThis, which Awake hid.
        /// </summary>
        public void ShowPlayUI(bool show)
        {
            goThis.SetActive(show);
        }

        /// <summary>
        /// id 0 writes the player's count and the enemy death label; any other id writes the
        /// enemy's count and the player death label. Each death label is the count over the other
        /// side's hero total. Example: id 0, integral 2, three enemy heroes give "2" and "2/3".
        /// </summary>
        public void ChangeIntergral(int id, int integral)
        {
            if(id == 0)
            {
                PlayerIntegral.text = integral.ToString();
                EnemyDeath.text = integral + "/" + Client.Glory.EnemyPlayers.Team.Heros.Count;
            }else
            {
                EnemyIntegral.text = integral.ToString();
                PlayerDeath.text = integral + "/" + Client.Glory.Team.Heros.Count;
            }
        }

        /// <summary>
        /// Spawns one copy of buffMe for each buff whose data is flagged to show in game, and gives
        /// it that buff. The x offset is i times 1.25 icon widths, and i counts hidden buffs too,
        /// so a hidden buff leaves a gap. Example: with icon width 40, shown buffs 0 and 2 get
        /// offsets 0 and 100. A null list spawns nothing.
        /// </summary>
        private void InitMyBuff()
        {
            List<BuffInfo> _BuffInfos = Client.Buff.MyBuffs ;
            if (_BuffInfos == null) return;
            for (int i = 0; i < _BuffInfos.Count; i++)
            {
                if (_BuffInfos[i].Data.IsShowInGame)
                {
                    BuffIcon tmp = BuffIcon.Instantiate(buffMe, new Vector3((i) * buffMe.imgIcon.width * 1.25f, 0, 0));
                    tmp.SetData(_BuffInfos[i]);
                }

            }
        }


        /// <summary>
        /// Same as InitMyBuff, but copies buffEnemy from the enemy team's list and steps with
        /// negative x offsets.
        /// </summary>
        private void InitEnemyBuff(TeamInfo enemyTeam)
        {
            List<BuffInfo> _BuffInfos = enemyTeam.BuffInfos;
            if (_BuffInfos == null) return;
            for (int i = 0; i < _BuffInfos.Count; i++)
            {
                if (_BuffInfos[i].Data.IsShowInGame)
                {
                    BuffIcon tmp = BuffIcon.Instantiate(buffEnemy, new Vector3(-(i) * buffEnemy.imgIcon.width * 1.25f, 0, 0));
                    tmp.SetData(_BuffInfos[i]);
                }

            }
        }

    }


    /// <summary>
    /// One side's panel as set in the inspector. The per-hero arrays are parallel, each indexed by
    /// hero slot 0 to 2.
    /// </summary>
    [System.Serializable]
    public class UIGloryTeam
    {
	    public GameObject[] goActive;
	    public BoxCollider[] colButton;
        public UISprite[] sprIcon;
	    public UISprite[] sprFrame;
        public UILabel[] labLevel;
        public Game.HUDProgressBase[] hudProgress;

	    public UILabel labPlayerName;
	    public UILabel labPlayerLevel;

	    public UISprite sprTeamSkill;
	    /// <summary>
	    /// Bound to a skill slot only for teams[0], by InitTeamSkill. Both sides get an icon and
	    /// cooldown from IniTeamInfo.
	    /// </summary>
	    public SkillButton skiTeamSkill;
    }
}
