/*
 * Drives a mercenary-work screen in three parts: a dialog that converts stamina into energy at the
 * client's EnergyRate; a board that shows one mercenary slot as working, reward-ready or resting,
 * with a per-frame countdown and tips refreshed every 60 seconds; and a team board where clicking
 * list items moves heroes between an available list and a chosen team. Both boards read the same
 * slot through the static MercenaryBoard.ShowMercenaryInfo, and list items reach the team board
 * through its static instance. Sending a team runs StartButton's energy check, the team menu,
 * SaveBattleTeam, the time picker and then StartWorking, each step continuing only when the
 * previous server callback reports success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Keeps costSta, the number of stamina points to spend, always clamped to 0..current stamina,
    /// and shows the energy it buys.
    /// </summary>
    public class EnergyDialog : MonoBehaviour
    {
        public UILabel labTip;
        public UILabel labEnergy;
        public UILabel labStamina;

        /// <summary>
        /// Reset to 0 in OnEnable, so reopening the dialog never keeps an earlier choice.
        /// </summary>
        private int costSta;//需消耗的体力

        /// <summary>
        /// Step used by the plus and minus buttons.
        /// </summary>
        private int perAdd = 1;
        /// <summary>
        /// Seconds before the first repeat and between repeats while a plus or minus button is
        /// held.
        /// </summary>
        private float perTime = 0.2f;

        public static void Show()
        {
            DialogRootController.instance.ShowDialog(DialogType.Energy, false);
        }

        void OnEnable()
        {
            costSta = 0;
            labTip.text = "（1点体力可兑换" + GameClient.Client.Mercenary.EnergyRate + "点精力）";
            UpdateData();
        }

        private void UpdateData()
        {
            // Example: costSta 3 with an EnergyRate of 5 shows 15 energy, and the stamina label
            // reads "3/" followed by current stamina.
            labEnergy.text = (costSta * GameClient.Client.Mercenary.EnergyRate).ToString();
            labStamina.text = costSta + "/" + GameClient.Client.Me.Stamina.NowValue;
        }

        /// <summary>
        /// Clamps instead of rejecting. With 10 stamina and costSta 2, an add of -5 gives 0 and an
        /// add of 20 gives 10. The upper bound is NowValue cut to an int.
        /// </summary>
        private void ChangeTime(int add)
        {
            if (costSta + add < 0)
            {
                costSta = 0;
            }
            else if (costSta + add > GameClient.Client.Me.Stamina.NowValue)
            {
                costSta = (int)GameClient.Client.Me.Stamina.NowValue;
            }
            else
            {
                costSta = costSta + add;
            }
            UpdateData();
        }

        public void AddOneTimeButton()
        {
            ChangeTime(perAdd);
        }

        public void CutOneTimeButton()
        {
            ChangeTime(-perAdd);
        }

        /// <summary>
        /// InvokeRepeating finds the method by its name string, so renaming AddOneTimeButton or
        /// CutOneTimeButton silently stops the hold-to-repeat. The repeat runs until the matching
        /// Cancel method is called.
        /// </summary>
        public void AddMulTimeButton()
        {
            InvokeRepeating("AddOneTimeButton", perTime, perTime);
        }

        public void CancelAddMulTimeButton()
        {
            CancelInvoke("AddOneTimeButton");
        }

        public void CutMulTimeButton()
        {
            InvokeRepeating("CutOneTimeButton", perTime, perTime);
        }

        public void CancelCutMulTimeButton()
        {
            CancelInvoke("CutOneTimeButton");
        }

        /// <summary>
        /// Adds the whole stamina, so the clamp in ChangeTime sets costSta to the maximum whatever
        /// it held before.
        /// </summary>
        public void MaxButton()
        {
            ChangeTime((int)GameClient.Client.Me.Stamina.NowValue);
        }

        public void OkButton()
        {
            // Zero is the only non-positive value ChangeTime can leave, so this catches a confirm
            // with nothing chosen.
            if(costSta <= 0)
            {
                //无效数
                DialogRootController.instance.ShowTipDialog("请选择兑换精力数量");
                return;
            }
            // Both sides are cut to ints before comparing. Only the current amount is checked
            // here, not the amount being bought.
            if((int)GameClient.Client.Me.Energy.Amount >= (int)GameClient.Client.Me.Energy.Data.MaxAmount)
            {
                //精力已到上限
                DialogRootController.instance.ShowTipDialog("您的精力值已到达上限了哦，先消耗掉一些吧");
                return;
            }
            // The dialog closes only when the server reports success. On failure it stays open
            // with the same count.
            GameClient.Client.Mercenary.BuyEnergy(costSta, delegate(bool ret)
            {
                if (ret)
                {
                    DialogRootController.instance.CloseDialog();
                    DialogRootController.instance.ShowTipDialog("成功兑换精力");
                }
            });
        }
    }

    public class MercenaryBoard : MonoBehaviour 
    {
        public UILabel labEnergy;
        public UILabel labBattlePower;
        public Text_Multiple labTime;
        public UILabel[] labTips;
        public GameObject goRest;
        public GameObject goWorking;
        public GameObject goGetRewardText;
        public GameObject butStart;
        public GameObject butEndWork;
        public GameObject butGetRewark;
        public CommonHeroIcon[] heros;

        /// <summary>
        /// Info for slot 1, fetched lazily on first read. It is static, so MercenaryTeamBoard sees
        /// the same object. OnDestroy clears it so the next board fetches it again.
        /// </summary>
        private static GameClient.MercenaryInfo mercenaryInfo = null;
        public static GameClient.MercenaryInfo ShowMercenaryInfo
        {
            get
            {
                if (mercenaryInfo == null)
                {
                    mercenaryInfo = GameClient.Client.Mercenary.GetMercenary(1);
                }
                return mercenaryInfo;
            }
        }

        public static void Show()
        {
            // Pulls fresh data from the server before the menu opens. If the refresh fails, the
            // menu is not shown.
            GameClient.Client.Mercenary.RefreshInfo(delegate(bool ret)
            {
                if(ret)
                {
                    MenuRootController.instance.ShowMenu(MenuType.Mercenary, false, 1);
                }
            });
        }

        void OnEnable()
        {
            // Draws once right away. The OnBack handler redraws when navigation returns here, and
            // a 60-second timer keeps the tips current. OnDisable removes both with the same
            // arguments.
            RefreshData(null, null);
            MainNGUIController.Instance.OnBack += RefreshData;
            GameClient.Client.Timer.AddUpdateTimer(60f, UpdateTip);
        }

        void OnDisable()
        {
            MainNGUIController.Instance.OnBack -= RefreshData;
            GameClient.Client.Timer.RemoveUpdateTimer(60f, UpdateTip);
        }

        /// <summary>
        /// Both parameters default to null, so direct calls always redraw. Navigation callbacks
        /// redraw only when they land on the Mercenary menu with no dialog on top.
        /// </summary>
        void RefreshData(MainNGUIType last = null, MainNGUIType now = null)
        {
            if (now == null || (now.dialog == DialogType.None && now.menu == MenuType.Mercenary))
            {
                SetData(ShowMercenaryInfo);
            }
        }

        /// <summary>
        /// The energy label is set even when info is null. The rest applies three exclusive states:
        /// working (end button, countdown, working art), finished with a reward (reward button and
        /// text), or resting (start button and rest art).
        /// </summary>
        public void SetData(GameClient.MercenaryInfo info)
        {
            labEnergy.text = GameClient.Client.Me.Energy.Amount.ToString();
            if(info != null)
            {
                bool oldWorking = info.IsWorking;
                bool canGetReward = info.CanGetReward;
                labBattlePower.text = info.BattlePoint.ToString();
                butStart.SetActive(!oldWorking && !canGetReward);
                butEndWork.SetActive(oldWorking);
                butGetRewark.SetActive(!oldWorking && canGetReward);
                labTime.gameObject.SetActive(oldWorking);
                goWorking.SetActive(oldWorking);
                goRest.SetActive(!oldWorking && !canGetReward);
                goGetRewardText.SetActive(!oldWorking && canGetReward);

                // Hero slot i is shown only if the team has a hero at index i; otherwise the slot
                // is hidden.
                for (int i = 0; i < heros.Length; i++)
                {
                    GameClient.HeroInfo h = info.Team.GetHero(i);
                    if (h != null)
                    {
                        heros[i].gameObject.SetActive(true);
                        heros[i].SetData(h);
                    }
                    else
                    {
                        heros[i].gameObject.SetActive(false);
                    }
                }
                UpdateTip();
            }
        }

        /// <summary>
        /// Runs every frame but does work only while the countdown is visible, which means the slot
        /// is working. When RemainsTime goes below zero, RefreshData pulls new state through
        /// SetData, which can hide the label for later frames.
        /// </summary>
        void UpdateTime()
        {
            if (labTime.gameObject.activeSelf)
            {
                if (ShowMercenaryInfo.RemainsTime < 0)
                {
                    RefreshData();
                }
                // The label is still written on the frame that triggered the refresh.
                labTime.text = "剩余时间：" + CommonUtil.ToSingleTime(ShowMercenaryInfo.RemainsTime, 2);
            }
                
        }

        /// <summary>
        /// Fills labels in order and hides the spare ones. For example, 3 labels and 2 tips leave
        /// the third hidden, and extra tips beyond the label count are dropped.
        /// </summary>
        void UpdateTip()
        {
            List<string> tipInfo = ShowMercenaryInfo.GetTipList();
            for (int i = 0; i < labTips.Length; i++)
            {
                if (i < tipInfo.Count)
                {
                    labTips[i].text = tipInfo[i];
                    labTips[i].gameObject.SetActive(true);
                }
                else
                {
                    labTips[i].gameObject.SetActive(false);
                }
            }
        }

        void Update()
        {
            UpdateTime();
        }

        public void StartButton()
        {
            // When energy is below MinEnergy, a confirm box offers EnergyDialog instead of opening
            // team selection.
            if ((int)GameClient.Client.Me.Energy.Amount < GameClient.Client.Mercenary.MinEnergy)
            {
                //精力不足
                DialogRootController.instance.ShowDialog(DialogType.Notice
                    , "精力值不足" + GameClient.Client.Mercenary.MinEnergy + "点，是否使用体力兑换精力值？"
                    , delegate ()
                    {
                        DialogRootController.instance.CloseDialog();
                        EnergyDialog.Show();
                    }, null, 2, "确 定", "取 消");
                return;
            }
            MenuRootController.instance.ShowMenu(MenuType.MercenaryTeam, false, 1);
        }

        public void EndWorkButton()
        {
            if(ShowMercenaryInfo.IsWorking)
            {
                // Asks for confirmation first. Only after the confirm button is EndWorking sent.
                DialogRootController.instance.ShowDialog(DialogType.Notice, "紧急召回剩余的精力只返还50%，是否紧急召回？"
                    , delegate ()
                    {
                        DialogRootController.instance.CloseDialog();
                        ShowMercenaryInfo.EndWorking(delegate(bool ret, int energy, List<GameClient.RewardItemInfo> list)
                        {
                            if(ret)
                            {
                                // The UIInfo fields are filled before the GetItem dialog is
                                // opened. The tip shows the energy returned by the server.
                                UIInfo.GetItemDialogTitle = "佣兵薪资奖励";
                                UIInfo.GetItemDialogTip = "紧急召回获得物品：\n（紧急召回返还" + energy + "点精力）";
                                UIInfo.ShowRewardItemInfoList = list;
                                DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
                            }
                        });
                    }, null, 2, "确 定", "取 消");
            }
        }

        public void GetRewardButton()
        {
            if (ShowMercenaryInfo.CanGetReward)
            {
                // The reward list from the callback is placed in UIInfo the same way before the
                // item dialog opens.
                ShowMercenaryInfo.GetReward(delegate(bool ret, List<GameClient.RewardItemInfo> list)
                {
                    if (ret)
                    {
                        UIInfo.GetItemDialogTitle = "佣兵薪资奖励";
                        UIInfo.GetItemDialogTip = "一分耕耘一分收获，这是英雄们挣来的奖励，请笑纳！";
                        UIInfo.ShowRewardItemInfoList = list;
                        DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
                    }
                });
            }
        }

        public void AddTimeButton()
        {
            // Time can be added only while working. The picker closes only after AddTime succeeds.
            if (ShowMercenaryInfo.IsWorking)
            {
                MercenaryTimeDialog.Show("请选择补充时间", delegate(int time)
                {
                    ShowMercenaryInfo.AddTime(time, delegate(bool ret)
                    {
                        if (ret)
                        {
                            DialogRootController.instance.CloseDialog();
                            DialogRootController.instance.ShowTipDialog("成功补充时间");
                        }
                    });
                });
            }
        }

        void OnDestroy()
        {
            // Drops the shared cache so stale slot data does not outlive the board.
            mercenaryInfo = null;
        }
    }

    /// <summary>
    /// Item in the available-heroes list. The list reuses items, so OnSetItemData redraws whether
    /// the bound hero changed or not.
    /// </summary>
    public class MercenaryHeroListItem : BaseListItem
    {
        public CommonHeroIcon heroIcon;
        public GameObject goSelected;

        private GameClient.HeroInfo info;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // Compares references. A new hero object triggers a full redraw; the same one goes
            // through RefreshData, which redraws as well.
            if (info != (GameClient.HeroInfo)obj)
            {
                info = (GameClient.HeroInfo)obj;
                SetHeroItemData();
            }
            else
            {
                RefreshData();
            }
        }

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        public override void RefreshData()
        {
            base.RefreshData();
            SetHeroItemData();
        }

        void OnClick()
        {
            // Clicks on heroes already on the team do nothing, and heroes already working are
            // refused with a tip.
            if(MercenaryTeamBoard.instance.rightList.Contains(info))
            {
                return;
            }
            if(info.IsWorking)
            {
                //该英雄已被雇佣
                DialogRootController.instance.ShowTipDialog("该英雄已被雇佣");
                return;
            }
            MercenaryTeamBoard.instance.AddHero(info);
        }

        private void SetHeroItemData()
        {
            if (info == null)
                return;
            // Names the GameObject after the hero ID.
            name = info.Data.ID.ToString();
            heroIcon.SetData(info);
        }

        void Update()
        {
            // Polls the team list every frame and toggles the selected marker only when it
            // changes. This keeps left items in step after AddHero, RemoveHero or a clear, none of
            // which redraw the left panel.
            bool newSelected = MercenaryTeamBoard.instance.rightList.Contains(info);
            if (goSelected.activeSelf != newSelected)
            {
                goSelected.SetActive(newSelected);
            }
        }
    }

    public class MercenaryTeamBoard : MonoBehaviour 
    {
        /// <summary>
        /// Set in Awake so list items can call back into this board.
        /// </summary>
        public static MercenaryTeamBoard instance;
        public AdvenceListContent leftPanel;
        public AdvenceListContent rightPanel;
        public UILabel labBattlePower;
        public UILabel labLeftTitle;

        /// <summary>
        /// leftList holds heroes available for work and rightList holds the chosen team. AddHero
        /// and RemoveHero move a hero between them.
        /// </summary>
        public List<GameClient.HeroInfo> leftList = new List<GameClient.HeroInfo>();
        public List<GameClient.HeroInfo> rightList = new List<GameClient.HeroInfo>();
        private GameClient.TeamInfo teamInfo;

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
            // Both lists are rebuilt on every enable from the client data and the slot's saved
            // team.
            leftList = new List<GameClient.HeroInfo>(GameClient.Client.Mercenary.GetAvailableHeros());

            rightList = new List<GameClient.HeroInfo>(MercenaryBoard.ShowMercenaryInfo.Team.GetHeros());

            // Edits go to this TeamInfo, built from the saved team, and are sent only by
            // SaveBattleTeam.
            teamInfo = new GameClient.TeamInfo(MercenaryBoard.ShowMercenaryInfo.Team);
            // The left panel is filled before team members are removed from leftList, so it still
            // shows them, marked through each item's Update.
            SetLeftList(leftList);

            foreach(GameClient.HeroInfo h in rightList)
            {
                leftList.Remove(h);
            }
            SetRightList(rightList);
        }

        private void SetLeftList(List<GameClient.HeroInfo> _list)
        {
            List<object> objectList = new List<object>();
            for (int i = 0; i < _list.Count; i++)
            {
                objectList.Add(_list[i]);
            }
            leftPanel.setData(objectList);
        }

        private void SetRightList(List<GameClient.HeroInfo> _list)
        {
            List<object> objectList = new List<object>();
            for (int i = 0; i < _list.Count; i++)
            {
                objectList.Add(_list[i]);
            }
            rightPanel.setData(objectList);
            // Every change to the team also pushes rightList into teamInfo and redraws the total
            // battle power.
            teamInfo.SetHeros(rightList);
            labBattlePower.text = teamInfo.TotalBattlePoint.ToString();
        }

        public void AddHero(GameClient.HeroInfo _info)
        {
            // At TeamLimit, the add is refused and ShowLight is sent to every item in the right
            // panel, making them flash.
            if(rightList.Count >= MercenaryBoard.ShowMercenaryInfo.TeamLimit)
            {
                //已达可派出人数上限，无法增加
                DialogRootController.instance.ShowTipDialog("已达可派出人数上限，无法出战");
                foreach(Transform t in rightPanel.transform)
                {
                    t.gameObject.SendMessage("ShowLight");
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
                // Recording the new hero's ID makes the matching right-list item flash when it is
                // drawn.
                UIInfo.MultiTeamNewHeroID = _info.Data.ID;
            }
            SetRightList(rightList);
        }

        public void RemoveHero(GameClient.HeroInfo _info)
        {
            // Duplicates are guarded in both lists, so repeated calls leave each hero in one
            // place.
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
            // An empty team is refused before anything is sent to the server.
            if(rightList.Count <= 0)
            {
                //未上阵任何英雄
                DialogRootController.instance.ShowTipDialog("请先设置派出英雄");
                return;
            }
            teamInfo.SetHeros(rightList);
            // Order matters: the team is saved first, then the board navigates back, then the time
            // picker asks for a duration, and only then does StartWorking run.
            MercenaryBoard.ShowMercenaryInfo.SaveTeam(teamInfo, delegate(bool ret)
            {
                if(ret)
                {
                    MainNGUIController.Instance.MainBackButton();
                    MercenaryTimeDialog.Show("请设置时间", delegate (int time)
                    {
                        MercenaryBoard.ShowMercenaryInfo.StartWorking(time, delegate(bool re)
                        {
                            if (re)
                            {
                                DialogRootController.instance.CloseDialog();
                                DialogRootController.instance.ShowTipDialog("成功派出佣兵");
                            }
                        });
                    });
                }
            });
        }

        public void ClearRightListButton()
        {
            // Only rightList is emptied. AddHero does not require a hero to be in leftList, so
            // left items stay usable.
            rightList.Clear();
            SetRightList(rightList);
        }
    }

    /// <summary>
    /// Item in the chosen-team list. A click returns the hero to the available list, and the item
    /// flashes when it shows the most recently added hero.
    /// </summary>
    public class MercenaryTeamListItem : BaseListItem
    {
        public CommonHeroIcon heroIcon;
        public TweenAlpha tweAlpha;

        private GameClient.HeroInfo info;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            if (info != (GameClient.HeroInfo)obj)
            {
                info = (GameClient.HeroInfo)obj;
                SetHeroItemData();
            }
            else
            {
                RefreshData();
            }
        }

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        public override void RefreshData()
        {
            base.RefreshData();
            SetHeroItemData();
        }

        void OnClick()
        {
            // Guards against the board not having been created yet.
            if(MercenaryTeamBoard.instance != null)
            {
                MercenaryTeamBoard.instance.RemoveHero(info);
            }
        }

        private void SetHeroItemData()
        {
            if (info == null)
                return;
            heroIcon.SetData(info);
            // Matches the ID stored by AddHero, so only the hero just added flashes when the list
            // redraws.
            if(info.Data.ID == UIInfo.MultiTeamNewHeroID)
            {
                ShowLight();
            }
        }

        public void ShowLight()
        {
            // Resetting before playing restarts the fade, so repeated calls from AddHero's limit
            // warning replay it from the start.
            tweAlpha.ResetToBeginning();
            tweAlpha.PlayForward();
        }
    }
}
