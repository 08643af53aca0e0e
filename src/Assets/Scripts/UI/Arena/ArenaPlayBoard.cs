/*
 * Runs the in-battle HUD for arena-style fights. On Awake it registers itself as the game mode's
 * UI interface and hides its root. Each time it is enabled, it fills both team panels (portraits,
 * names, levels, combo skill icons, buffs) from the client data that matches the current game
 * mode. The game then calls the interface methods to bind HP bars, skill slots, team skills and
 * artifact skills, and to report deaths, which gray out portraits and, for the local team, the
 * matching skill buttons. Every frame it also refreshes the battle clock; team index 0 is always
 * the local player and 1 the enemy.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;
using GameClient;

namespace UI
{
    public class ArenaPlayBoard : MonoBehaviour, IArenaUI, IGameUI
    {
        /// <summary>
        /// Root object hidden in Awake and shown or hidden afterwards only through ShowPlayUI.
        /// </summary>
        public GameObject goThis;
        /// <summary>
        /// Indexed by team, 0 for the local player and 1 for the enemy; each panel needs at least
        /// three portrait slots, and its per-slot arrays must be at least as long as goActive,
        /// because IniTeamInfo indexes them in the same loop.
        /// </summary>
        public UIArenaTeam[] teams;
        //显示战斗时间
        public UILabel TimeLabel;
        /// <summary>
        /// Shown or hidden every frame by UpdateTime, depending on the current time value.
        /// </summary>
        public GameObject TimeOutTip;

        #region 英雄技能
        /// <summary>
        /// Leader skill buttons, parallel with sprHeroSkills and sprHeroSkillsFrame; the fill loop
        /// runs to sprHeroSkills.Length and indexes the other two arrays and the leader's skill
        /// lists with the same index, so all must be at least that long.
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
        /// Local Y of the third portrait slot; upY is used instead when the team's hero list
        /// reports an empty second slot and a filled third slot.
        /// </summary>
        public float initY = -343;
        public float upY = -140;

        public UISprite sprSuite1;
        public UISprite sprSuite1Frame;
        public UISprite sprSuiteSkill1;

        public SkillButton MeArtifactSkill;
        public SkillButton EnemyArtifactSkill;
        public CommonArtifactIcon MeArtifactIcon;
        public CommonArtifactIcon EnemyArtifactIcon;
        #endregion

        public BuffIcon buffMe;
        public BuffIcon buffEnemy;

        /// <summary>
        /// Registers before hiding the root, so the game mode can reach this board while it is
        /// still invisible.
        /// </summary>
        void Awake()
        {
            GameModeBase.gameUIInterface = this;
            goThis.SetActive(false);
        }

        /// <summary>
        /// Re-reads all team data on every enable, so each time the board is shown it reflects the
        /// current client state.
        /// </summary>
        void OnEnable()
        {
            IniHeroInfo();
        }

        void Update()
        {
            UpdateTime();
        }


        /// <summary>
        /// Chooses the data source by mode: EvilArena, GuildAcross and Mine each have their own
        /// sources, and every other mode reads Client.Arena; in every branch the local player goes
        /// to panel 0 and the enemy to panel 1, and the local buffs are filled last.
        /// </summary>
        public void IniHeroInfo()
        {
            if (Client.Game.Mode == GameMode.EvilArena)
            {
                IniTeamInfo(0, Client.Me, Client.EvilArena.EvilArenaInfo.BattleTeam);
                IniTeamInfo(1, Client.EvilArena.EnemyPlayers, Client.EvilArena.EnemyPlayers.Team);
                InitEnemyBuff(Client.EvilArena.EnemyPlayers.Team);
            }
            else if (Client.Game.Mode == GameMode.GuildAcross)
            {
                GuildAcrossFightInfo fight = Client.Me.Guild.GuildAcrossFight.GuildAcrossFightInfo;
                IniTeamInfo(0, Client.Me, fight.BattleTeam);
                IniTeamInfo(1, fight.EnemyPlayer, fight.EnemyPlayer.Team);
                InitEnemyBuff(fight.EnemyPlayer.Team);
            }
            else if (Client.Game.Mode != GameMode.Mine)
            {
                IniTeamInfo(0, Client.Me, Client.Arena.ArenaInfo.BattleTeam);
                IniTeamInfo(1, Client.Arena.ArenaInfo.EnemyPlayer, Client.Arena.ArenaInfo.EnemyPlayer.Team);
                InitEnemyBuff(Client.Arena.ArenaInfo.EnemyPlayer.Team);
            }
            else
            {
                IniTeamInfo(0, Client.Me, Client.Mine.Team);
                IniTeamInfo(1, Client.Mine.CurrentMine.CurrentOwner, Client.Mine.CurrentMine.CurrentOwner.Team);
                InitEnemyBuff(Client.Mine.CurrentMine.CurrentOwner.Team);
            }

            InitMyBuff();
        }

        /// <summary>
        /// Fills one team panel. The hero list must have at least three entries, because indices 1
        /// and 2 are read directly. For panel 0 it also fills the bottom skill bar.
        /// </summary>
        public void IniTeamInfo(int _index, GameClient.PlayerInfo _player, GameClient.TeamInfo _info)
        {
            List<HeroInfo> heros = _info.Heros;
            // Compacts the list so portraits stay contiguous, for example [A, null, C] becomes [A,
            // C, null].
            if (heros[1] == null && heros[2] != null)
            {
                heros[1] = heros[2];
                heros[2] = null;
            }
            // Walks the panel's slots rather than the heroes, so any slot past the end of the list
            // or holding null is hidden.
            for (int i = 0; i < teams[_index].goActive.Length; i++)
            {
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
                else
                {
                    teams[_index].goActive[i].SetActive(false);
                }
            }

            teams[_index].labPlayerName.text = _player.Nickname;
            teams[_index].labPlayerLevel.text = _player.Level.ToString();

            // A team without a combo skill hides its icon; the activeSelf checks call SetActive
            // only when the state actually changes.
            if (_info.ComboSkill == null)
            {
                if (teams[_index].sprTeamSkill.gameObject.activeSelf)
                {
                    teams[_index].sprTeamSkill.gameObject.SetActive(false);
                }
            }
            else
            {
                ComboSkillInfo comboInfo = _info.ComboSkill;
                teams[_index].sprTeamSkill.atlas = UIData.GetUIAtlas(comboInfo.Skill.Data.Icon.AtlasName);
                teams[_index].sprTeamSkill.spriteName = comboInfo.Skill.Data.Icon.SpriteName;
                teams[_index].skiTeamSkill.cdTime = comboInfo.Skill.Data.CDTime;
                if (!teams[_index].sprTeamSkill.gameObject.activeSelf)
                {
                    teams[_index].sprTeamSkill.gameObject.SetActive(true);
                }
            }
            if (_info.Heros[1] == null && _info.Heros[2] != null)
            {
                teams[_index].goActive[2].transform.SetLocalPositionY(upY);
            }
            else
            {
                teams[_index].goActive[2].transform.SetLocalPositionY(initY);
            }
            // Only the local team drives the leader and suite skill buttons.
            if (_index == 0)
            {
                // Leader skills come from Client.Game.GameInfo.Team.Leader, not from the _info
                // argument; a locked skill is grayed and put into the same state that LeadDied
                // uses.
                for (int i = 0, length = sprHeroSkills.Length; i < length; i++)
                {
                    sprHeroSkills[i].atlas = UIData.GetUIAtlas(Client.Game.GameInfo.Team.Leader.Data.Skills[i].Icon.AtlasName);
                    sprHeroSkills[i].spriteName = Client.Game.GameInfo.Team.Leader.Data.Skills[i].Icon.SpriteName;
                    skiHeroSkills[i].info = Client.Game.GameInfo.Team.Leader.Skills[i];
                    if (Client.Game.GameInfo.Team.Leader.Skills[i].Unlocked)
                    {
                        skiHeroSkills[i].cdTime = Client.Game.GameInfo.Team.Leader.Skills[i].CDTime;//技能CD时间
                    }
                    else
                    {
                        sprHeroSkills[i].color = UIData.Gray;
                        sprHeroSkillsFrame[i].color = UIData.Gray;
                        skiHeroSkills[i].ThisDied();
                    }
                }

                // Slots 1 and 2 feed the two suite buttons; each button takes its cooldown and
                // skill index from that hero's MainSkill, which indexes both the runtime Skills
                // list and the static Data.Skills list.
                List<HeroInfo> list = new List<HeroInfo>(_info.Heros);

                if (list[1] != null)
                {
                    skiSuiteSkill0.cdTime = list[1].Skills[list[1].MainSkill].CDTime;
                    skiSuiteSkill0.skillIndex = list[1].MainSkill;
                    sprSuite0.gameObject.SetActive(true);
                    HeroIcon heroIcon = list[1].GetIcon();
                    sprSuite0.atlas = UIData.GetUIAtlas(heroIcon.Content.AtlasName);
                    sprSuite0.spriteName = heroIcon.Content.SpriteName;
                    sprSuite0Frame.atlas = UIData.GetUIAtlas(heroIcon.Frame.AtlasName);
                    sprSuite0Frame.spriteName = heroIcon.Frame.SpriteName;
                    sprSuiteSkill0.enabled = true;
                    sprSuiteSkill0.atlas = UIData.GetUIAtlas(list[1].Data.Skills[list[1].MainSkill].Icon.AtlasName);
                    sprSuiteSkill0.spriteName = list[1].Data.Skills[list[1].MainSkill].Icon.SpriteName;
                }
                else
                {
                    // An empty slot disables the skill sprite and hides the whole suite portrait.
                    sprSuiteSkill0.enabled = false;
                    sprSuite0.gameObject.SetActive(false);
                }
                if (list[2] != null)
                {
                    skiSuiteSkill1.cdTime = list[2].Skills[list[2].MainSkill].CDTime;
                    skiSuiteSkill1.skillIndex = list[2].MainSkill;
                    sprSuite1.gameObject.SetActive(true);
                    HeroIcon heroIcon = list[2].GetIcon();
                    sprSuite1.atlas = UIData.GetUIAtlas(heroIcon.Content.AtlasName);
                    sprSuite1.spriteName = heroIcon.Content.SpriteName;

                    sprSuite1Frame.atlas = UIData.GetUIAtlas(heroIcon.Frame.AtlasName);
                    sprSuite1Frame.spriteName = heroIcon.Frame.SpriteName;
                    sprSuiteSkill1.enabled = true;
                    sprSuiteSkill1.atlas = UIData.GetUIAtlas(list[2].Data.Skills[list[2].MainSkill].Icon.AtlasName);
                    sprSuiteSkill1.spriteName = list[2].Data.Skills[list[2].MainSkill].Icon.SpriteName;
                }
                else
                {
                    sprSuiteSkill1.enabled = false;
                    sprSuite1.gameObject.SetActive(false);
                }
            }

        }

        //刷新游戏中总时间
        void UpdateTime()
        {
            // The label and the tip both come from UIInterface.CurrentTime(), which is called
            // separately for each.
            TimeLabel.text = CommonUtil.GetSimpleFormatTime(UIInterface.CurrentTime());

            // The tip is shown only while the time modulo 1000 is at most 20; for example, 5010
            // gives 10 and shows it, while 5500 gives 500 and hides it, so it flashes once per
            // 1000 units.
            if (UIInterface.CurrentTime() % 1000 <= 20)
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


        //------------------------------------部分初始化--------------------------------

        void ShowHeroTeam()
        {
            TeamInfo team = Client.Me.Guild.GuildAcrossFight.BattleTeam;
            if (team != null)
            {

            }
        }

        /// <summary>
        /// Binds a health source to the HUD bar of the given hero slot; teamIndex selects panel 0
        /// or 1.
        /// </summary>
        public void InitHeroHpProgress(int heroIndex, CharacterHealth characterHealth, int teamIndex)
        {
            teams[teamIndex].hudProgress[heroIndex].characterHealth = characterHealth;
        }

        public void LeadDied()
        {
            // Switches off the shared cooldown display before graying every leader skill button.
            SkillActionCDShow.instance.OffCD();
            for (int i = 0; i < sprHeroSkills.Length; i++)
            {
                sprHeroSkills[i].color = UIData.Gray;
                skiHeroSkills[i].ThisDied();
            }
        }
        /// <summary>
        /// Hero slot 1 maps to the first suite button and slot 2 to the second.
        /// </summary>
        public void Suite1Died()
        {
            sprSuite0.color = UIData.Gray;
            sprSuiteSkill0.color = UIData.Gray;
            skiSuiteSkill0.ThisDied();
        }
        public void Suite2Died()
        {
            sprSuite1.color = UIData.Gray;
            sprSuiteSkill1.color = UIData.Gray;
            skiSuiteSkill1.ThisDied();
        }


        /// <summary>
        /// Spawns one icon clone for each buff flagged to show in game; a missing list leaves the
        /// row empty.
        /// </summary>
        void InitMyBuff()
        {
            List<BuffInfo> list = Client.Buff.MyBuffs;
            if (list == null)
            {
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Data.IsShowInGame)
                {
                    // Each clone is shifted left by 1.25 icon widths per list index; with a width
                    // of 40, index 2 gives x = -100.
                    BuffIcon buff = BuffIcon.Instantiate(buffMe, new Vector3(-i * buffMe.imgIcon.width * 1.25f, 0, 0));
                    buff.SetData(list[i]);
                }
            }
        }
        /// <summary>
        /// Mirrors InitMyBuff for the enemy team, stepping right instead of left.
        /// </summary>
        void InitEnemyBuff(TeamInfo enemyTeam)
        {
            List<BuffInfo> list = enemyTeam.BuffInfos;
            if (list == null)
            {
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Data.IsShowInGame)
                {
                    BuffIcon buff = BuffIcon.Instantiate(buffEnemy, new Vector3(i * buffEnemy.imgIcon.width * 1.25f, 0, 0));
                    buff.SetData(list[i]);
                }
            }
        }

        //------------------------IArenaUI--------------------------------

        public void UnlockSkill(int heroIndex)
        {

        }

        #region Game.IUiInterface

        /// <summary>
        /// 英雄血条HP绑定
        /// </summary>
        /// <param name="heroIndex">英雄位置</param>
        /// <param name="characterHealth">绑定的值</param>
        public void InitHeroHpProgress(int heroIndex, CharacterHealth characterHealth, bool isEnemy)
        {
            // Maps isEnemy to panel 1 and false to panel 0.
            InitHeroHpProgress(heroIndex, characterHealth, isEnemy ? 1 : 0);
        }

        public void InitHeroSkill(int heroIndex, int slotId, CharacterSkillSlot skillInfo)
        {
            // Hero 0 is the leader, and slotId picks its button; heroes 1 and 2 have one button
            // each and ignore slotId; any other index changes nothing.
            switch (heroIndex)
            {
                case 0:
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

        public void InitTeamSkill(CharacterSkillSlot skillInfo)
        {
            // The local team skill goes to panel 0; the enemy combo skill below goes to panel 1.
            teams[0].skiTeamSkill.skillInfo = skillInfo;
        }

        public void InitEnemyComboSkill(CharacterSkillSlot skillInfo)
        {
            teams[1].skiTeamSkill.skillInfo = skillInfo;
        }

        public void InitArtifactSkill(CharacterSkillSlot skillInfo, ArtifactInfo artifactInfo)
        {
            // A null skill hides the artifact button; otherwise artifactInfo must be non-null,
            // because its icon and main-skill cooldown are read.
            if (skillInfo != null)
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

        public void InitEnemyArtifactSkill(CharacterSkillSlot skillInfo, ArtifactInfo artifactInfo)
        {
            // Enemy counterpart of InitArtifactSkill, with the same null rule.
            if (skillInfo != null)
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

        public void SetHeroInfo(GameClient.HeroInfo heroInfo, int heroIndex, bool isEnemy)
        {

        }

        /// <summary>
        /// 英雄死亡
        /// </summary>
        /// <param name="heroIndex">位置</param>
        /// <param name="teamIndex">0我方 1敌方</param>
        public void HeroDied(int heroIndex, int teamIndex = 0)
        {
            // Any death grays the portrait and disables its button component; only local-team
            // deaths go on to gray the matching skill buttons.
            teams[teamIndex].sprIcon[heroIndex].color = UIData.Gray;
            teams[teamIndex].colButton[heroIndex].enabled = false;
            if (teamIndex == 0)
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

        public void HeroDied(int heroIndex, bool isEnemy)
        {
            // Maps isEnemy to panel 1.
            HeroDied(heroIndex, isEnemy ? 1 : 0);
        }

        public void SelectHero(int heroIndex)
        {
            Debug.LogError("未实现");
        }

        public void GetPackage()
        {

        }

        public void ShowPlayUI(bool show)
        {
            // Hiding and showing the root here controls the whole board's visibility.
            goThis.SetActive(show);
        }


        #endregion
    }
}
