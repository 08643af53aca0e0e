/*
 * Edits the hero team for one of four modes (world boss, guild boss, glory, evil arena), chosen by
 * the current menu type. On enable it copies the owned heroes into leftList and the mode's stored
 * team into a working TeamInfo; it drops any hired heroes and saves the cleaned team back at once.
 * AddHero, RemoveHero and the clear button edit rightList and redraw through SetRightList, which
 * updates the right panel, copies rightList into teamInfo and refreshes the battle power.
 * SaveBattleTeam validates the team, sends it to the mode's save call and returns to that mode's
 * menu on success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    public class WorldBossTeamBoard : MonoBehaviour
    {

        //空队伍列表
        public AdvenceListContent leftPanel;
        //已选队伍列表
        public AdvenceListContent rightPanel;

        public UILabel labBattlePower;

        /// <summary>
        /// Set in Awake so list items and buttons can reach the open board.
        /// </summary>
        public static WorldBossTeamBoard instance;

        //左边英雄的列表
        public List<HeroInfo> leftList = new List<HeroInfo>();
        //右边列表  
        public List<HeroInfo> rightList = new List<HeroInfo>();

        /// <summary>
        /// Working copy of the selected mode's team; SetRightList keeps its heroes equal to
        /// rightList.
        /// </summary>
        GameClient.TeamInfo teamInfo;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            Init();
        }

        void Init()
        {
            // A new list, so taking team members out of it later does not change the collection
            // the client returned.
            leftList = new List<HeroInfo>(GameClient.Client.Me.GetMyHeros().ToArray());
            rightList = new List<HeroInfo>();

            // Each case builds a new TeamInfo from the mode's stored team; any other menu type
            // leaves teamInfo as it was.
            switch (MainNGUIController.Instance.CurrentMenuType)
            {
                case MenuType.WorldBossTeam:
                    teamInfo = new TeamInfo(Client.WorldBoss.Team);
                    break;
                case MenuType.GuildBossTeam:
                    teamInfo = new TeamInfo(Client.GuildBoss.Team);
                    break;
                case MenuType.GloryTeam:
                    teamInfo = new TeamInfo(Client.Glory.Team);
                    break;
                case MenuType.EvilArenaTeam:
                    teamInfo = new TeamInfo(Client.EvilArena.EvilArenaInfo.BattleTeam);
                    break;
                default:
                    break;
            }

            //判断是否是被雇佣状态英雄
            if (teamInfo.HasWorkingHero)
            {
                //如果是被雇佣状态咋删除并保存到打开来的地方
                teamInfo.Heros.RemoveAll(h => h == null || h.IsWorking);
                // The trimmed team is saved straight back to the mode with no callback. Glory and
                // evil arena use their battle-team setters here, not the defence-team save used by
                // SaveBattleTeam.
                switch (MainNGUIController.Instance.CurrentMenuType)
                {
                    case MenuType.WorldBossTeam:
                        GameClient.Client.WorldBoss.SetTeam(teamInfo, null);
                        break;
                    case MenuType.GuildBossTeam:
                        GameClient.Client.GuildBoss.SetTeam(teamInfo, null);
                        break;
                    case MenuType.GloryTeam:
                        GameClient.Client.Glory.SetBattleTeam(teamInfo);
                        break;
                    case MenuType.EvilArenaTeam:
                        GameClient.Client.EvilArena.EvilArenaInfo.SetBattleTeam(teamInfo);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // With no hired heroes, only empty slots are removed and nothing is saved.
                teamInfo.Heros.RemoveAll(h => h == null);
            }
            // The left panel is filled before team members are taken out of leftList, so it lists
            // every owned hero; each list item marks team membership with its selected marker.
            SetLeftList(leftList);

            rightList.AddRange(teamInfo.Heros);

            //移除掉右边已经上阵的
            foreach (var item in rightList)
            {
                // List.Remove drops the first equal entry, so team members leave leftList but
                // remain in the panel filled above.
                leftList.Remove(item);
            }
            SetRightList(rightList);
        }

        void SetLeftList(List<HeroInfo> _list)
        {
            //将alist中的内容添加到blist中
            List<object> list_left = new List<object>();
            List<HeroInfo> infolist = _list;
            for (int i = 0; i < infolist.Count; i++)
            {
                list_left.Add(infolist[i]);
            }
            leftPanel.setData(list_left);
        }

        void SetRightList(List<HeroInfo> _list)
        {
            List<object> list_right = new List<object>();
            List<HeroInfo> infolist = _list;
            for (int i = 0; i < infolist.Count; i++)
            {
                list_right.Add(infolist[i]);
            }
            rightPanel.setData(list_right);

            // Uses the rightList field rather than the parameter; every caller passes rightList,
            // so both refer to the same list.
            teamInfo.SetHeros(rightList);

            // Battle power is read from teamInfo after the copy, so it matches the right panel.
            labBattlePower.text = teamInfo.TotalBattlePoint.ToString();
        }

        /// <summary>
        /// 点击英雄添加到队伍
        /// </summary>
        public void AddHero(HeroInfo _info)
        {
            //如果是在 rightpanel 添加英雄检查英雄数量
            if (rightList.Count >= 15)
            {

                // The cap is checked before the duplicate test, so with 15 heroes even a click on
                // a hero already in the team shows this tip and nothing is redrawn.
                DialogRootController.instance.ShowTipDialog("最高上阵英雄为15人");

                return;
            }

            //如果是在 leftpanel 点击英雄先移除
            if (leftList.Contains(_info))
            {
                leftList.Remove(_info);
            }

            //添加英雄
            if (!rightList.Contains(_info))
            {
                rightList.Add(_info);

                // Records the ID of the latest hero added; it is not updated when the hero was
                // already in the team.
                UIInfo.MultiTeamNewHeroID = _info.Data.ID;
            }

            SetRightList(rightList);
        }

        /// <summary>
        /// 点击英雄从队伍移除
        /// </summary>

        public void RemoveHero(HeroInfo _info)
        {
            // The Contains checks keep this method from adding a hero to leftList twice, and
            // removing a hero that is not in the team only redraws.
            if (!leftList.Contains(_info))
            {
                leftList.Add(_info);
            }

            if (rightList.Contains(_info))
            {
                rightList.Remove(_info);
            }

            SetRightList(rightList);
        }

        /// <summary>
        /// 保存队伍数据
        /// </summary>
        public void SaveBattleTeam()
        {
            // An empty team is refused before anything is sent.
            if (rightList.Count <= 0)
            {
                DialogRootController.instance.ShowTipDialog("请先设置上阵英雄");
                return;
            }

            // Copies the edits into teamInfo again so the hired check covers the final team, since
            // the left list still offers every owned hero.
            teamInfo.SetHeros(rightList);

            if (teamInfo.HasWorkingHero)
            {
                DialogRootController.instance.ShowTipDialog("队伍中含有被雇佣英雄，请重新选择");
                return;
            }

            // Each mode saves through its own call and returns to that mode's menu only when the
            // reply is true; on false the board stays open. Other menu types do nothing.
            switch (MainNGUIController.Instance.CurrentMenuType)
            {
                case MenuType.WorldBossTeam:
                    GameClient.Client.WorldBoss.SetTeam(teamInfo, (ret) =>
                    {
                        if (ret)
                        {
                            MainNGUIController.Instance.BackTo(MenuType.WorldBossInfo,DialogType.None);
                        }
                    });
 
                    break;
                case MenuType.GuildBossTeam:
                    GameClient.Client.GuildBoss.SetTeam(teamInfo, (ret) =>
                    {
                        if (ret)
                        {
                            MainNGUIController.Instance.BackTo(MenuType.GuildBoss,DialogType.None);
                        }
                    });
                  
                    break;
                case MenuType.GloryTeam:
                    GameClient.Client.Glory.SaveDefenceTeam(teamInfo, (ret) =>
                    {
                        if(ret)
                        {
                            MainNGUIController.Instance.BackTo(MenuType.Glory, DialogType.None);
                        }
                    });
                    break;
                case MenuType.EvilArenaTeam:
                    GameClient.Client.EvilArena.SaveDefenceTeam(teamInfo, (ret) =>
                    {
                        if (ret)
                        {
                            MainNGUIController.Instance.BackTo(MenuType.EvilArena, DialogType.None);
                        }
                    });
                    break;
                default:
                    break;
            }

        }




        #region buttonClick

        /// <summary>
        /// 清空队伍按钮
        /// </summary>
        public void ClearRightListButton()
        {
            // Cleared heroes are not added back to leftList; the left panel still lists them, and
            // their selected markers turn off.
            rightList.Clear();

            SetRightList(rightList);
        }

        #endregion
    }
}
