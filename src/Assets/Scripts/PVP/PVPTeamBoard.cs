/*
 * Lets the player pick a melee battle team from two lists: the left one holds the field's
 * available heroes and the right one the chosen heroes. Init seeds the right side from the saved
 * team without null or working heroes. AddHero and RemoveHero move heroes between leftList and
 * rightList, and each change redraws the right panel and the battle power. SaveBattleTeam sends
 * the team, then requests a robot and opens the room menu.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    /// <summary>
    /// PVP队伍面板
    /// </summary>
    public class PVPTeamBoard : MonoBehaviour
    {
        public static PVPTeamBoard instance;

        public AdvenceListContent leftPanel;
        public AdvenceListContent rightPanel;
        public UILabel labBattlePower;
        public UILabel labLeftTitle;

        /// <summary>
        /// AddHero, RemoveHero and Init keep leftList and rightList from sharing a hero, and the
        /// panels receive copied object lists rather than these lists.
        /// </summary>
        public List<HeroInfo> leftList = new List<HeroInfo>();
        public List<HeroInfo> rightList = new List<HeroInfo>();

        private TeamInfo teamInfo;

        private void Awake()
        {
            instance = this;
        }

        private void OnEnable()
        {
            Init();
        }

        private void Init()
        {
            // The title shows the field's level range; for example, levels 10 and 20 give 10-20.
            labLeftTitle.text = "英雄（" + UIInfo.ShowMeleeInfo.Data.LevelMin + "-" + UIInfo.ShowMeleeInfo.Data.LevelMax + "级）";

            leftList = new List<HeroInfo>(UIInfo.ShowMeleeInfo.GetAvailableHeros().ToArray());
            rightList = new List<HeroInfo>();
            teamInfo = new TeamInfo(UIInfo.ShowMeleeInfo.BattleTeam);
            // Null slots and working heroes are dropped from the saved team before it seeds
            // rightList.
            teamInfo.Heros.RemoveAll((h) => { return h == null || h.IsWorking; });
            rightList.AddRange(teamInfo.Heros);

            SetLeftList(leftList);
            // These removals run after the left panel was filled, so they change only leftList,
            // which the later moves use.
            foreach (var item in rightList)
            {
                leftList.Remove(item);
            }
            SetRightList(rightList);
        }

        private void SetLeftList(List<HeroInfo> _list)
        {
            List<object> tempList = new List<object>();
            for (int i = 0; i < _list.Count; i++)
            {
                tempList.Add(_list[i]);
            }
            leftPanel.setData(tempList);
        }

        private void SetRightList(List<HeroInfo> _list)
        {
            List<object> tempList = new List<object>();
            for (int i = 0; i < _list.Count; i++)
            {
                tempList.Add(_list[i]);
            }
            rightPanel.setData(tempList);
            // teamInfo is rebuilt from rightList on every redraw, which keeps TotalBattlePoint and
            // HasWorkingHero in step with the right side.
            teamInfo.SetHeros(rightList);
            labBattlePower.text = teamInfo.TotalBattlePoint.ToString();
        }

        public void AddHero(HeroInfo _info)
        {
            // At PlayHeroLimit the hero is not added; instead a tip is shown and every child of
            // the right panel receives a ShowLight message.
            if (rightList.Count >= Client.Melee.PlayHeroLimit)
            {
                DialogRootController.instance.ShowTipDialog("已达可出战人数上限，无法出战");
                foreach (var item in rightPanel.transform)
                {
                    (item as Transform).gameObject.SendMessage("ShowLight");
                }
                return;
            }

            if (leftList.Contains(_info))
            {
                leftList.Remove(_info);
            }
            if (!rightList.Contains(_info))
            {
                rightList.Add(_info);
                // Only a hero that was not already on the right is recorded as the newest pick.
                UIInfo.MultiTeamNewHeroID = _info.Data.ID;
            }

            SetRightList(rightList);
        }

        public void RemoveHero(HeroInfo _info)
        {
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

        public void SaveBattleTeam()
        {
            if (rightList.Count <= 0)
            {
                DialogRootController.instance.ShowTipDialog("请先设置上阵英雄");
                return;
            }

            if (teamInfo.HasWorkingHero)
            {
                DialogRootController.instance.ShowTipDialog("队伍中含有被雇佣英雄，请重新选择");
                return;
            }

            teamInfo.SetHeros(rightList);

            // When _hero is true the team was accepted, and the room opens only if the robot
            // request also succeeds. When _hero is false and _net is true, the dead-hero tip is
            // shown with a callback that reruns Init.
            UIInfo.ShowMeleeInfo.SetBattleTeam(teamInfo, (_net, _hero) =>
            {
                if (_hero)
                {
                    UIInfo.ShowMeleeInfo.RequestRobot((ret) =>
                    {
                        if (ret)
                        {
                            MenuRootController.instance.ShowMenu(MenuType.MeleePVPRoom, false);
                        }
                    });
                }
                else
                {
                    if (_net)
                    {
                        TipRootController.instance.ShowErrorTip("您选择的队伍中有已阵亡英雄，请重新选择！", () =>
                        {
                            Init();
                        }, null);
                    }
                    return;
                }
            });
        }

        /// <summary>
        /// Empties the right side without returning its heroes to leftList.
        /// </summary>
        public void ClearRightListButton()
        {
            rightList.Clear();
            SetRightList(rightList);
        }
    }
}
