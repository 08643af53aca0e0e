/*
 * Drives the arena main board. On enable it either asks the arena client to refresh and then fills
 * both the board and the enemy list, or just refills the board from the client's cached state.
 * Every frame it reads the arena enter state to show the CD countdown and choose which of the
 * reset, change, VIP, ticket and diamond widgets are visible. It rewrites the remaining-fights
 * label only when the count changes. The reset-CD and buy-ticket handlers open confirmation
 * dialogs and read the state again inside the confirm callback before calling the client. A static
 * instance lets enemy items reach BuyTicket.
 */
using UnityEngine;
using System;
using GameClient;
using Game;

namespace UI
{
    public class ArenaBoard : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so the most recently awoken board wins; ArenaEnemyItem.FightPrepare
        /// calls BuyTicket through it and needs a board to have awoken first.
        /// </summary>
        public static ArenaBoard instance;
        public UILabel labRanking;                                      // 排名
        public UILabel labBattlePower;                                  // 战斗力
        public UILabel labFightTimes;                                   // 挑战次数
        public UILabel labNextTime;                                     // 下一场时间
        public UILabel labDiamondNum;                                   // 钻石数量
        public CommonHeroIcon[] heroIcon;                               // 英雄头像
        public ArenaEnemyItem[] enemys;                                 // 对手列表
        public GameObject goReset;                                      // 重置CD按钮
        public GameObject goChange;                                     // 更换对手按钮
        public GameObject goShowVIP;                                    // 购买挑战次数需VIP按钮
        public GameObject goTicket;                                     // 购买挑战次数按钮
        public GameObject goDiamond;                                    // 钻石标志
        /// <summary>
        /// Last RemainPlayTimes written to labFightTimes, so UpdateRemain only touches the label
        /// when the count changes.
        /// </summary>
        private int fightChance;                                        // 剩余挑战次数
        void Awake()
        {
            instance = this;
        }

        void Start()
        {
        }

        void OnEnable()
        {
            // The flag is cleared only after a successful refresh. A failed refresh updates
            // nothing and leaves the flag set, so the next enable tries again.
            if (UIInfo.CanUpdateEnemy)
            {
                GameClient.Client.Arena.RefreshInfo((ret) => 
                {
                    if (ret)
                    {
                        UpdateBoardData();
                        SetEnemyList();
                        UIInfo.CanUpdateEnemy = false;
                    }
                });
            }
            else
            {
                // Without a refresh the enemy items keep whatever SetEnemyList last gave them.
                UpdateBoardData();
            }
        }

        // 实时更新
        void Update()
        {
            // These run every frame; the SetActive calls are guarded by activeSelf checks to avoid
            // repeating them.
            UpdateTime();
            UpdateButton();
            UpdateRemain();
        }

        void UpdateTime()
        {
            // 如果是CD状态
            if (GameClient.Client.Arena.GetArenaEnterState() == ArenaEnterState.InCD)
            {
                // The countdown shows only while in CD with fights remaining; in CD with zero
                // remaining plays the label is hidden.
                if (GameClient.Client.Arena.RemainPlayTimes > 0)
                {
                    if (!labNextTime.gameObject.activeSelf)
                        labNextTime.gameObject.SetActive(true);
                    labNextTime.text = CommonUtil.GetSimpleFormatTime(GameClient.Client.Arena.PlayCDTime);
                }
                else if (labNextTime.gameObject.activeSelf)
                {
                    labNextTime.gameObject.SetActive(false);
                }
            }
            else if (labNextTime.gameObject.activeSelf)
            {
                labNextTime.gameObject.SetActive(false);
            }
        }

        void UpdateButton()
        {
            // InCD shows the reset button and its diamond cost if the reset function is unlocked,
            // otherwise the change-enemy button. Limited shows the ticket button if buying is
            // unlocked, otherwise the VIP hint. BuyTicketLimited shows only the VIP hint. CanEnter
            // and any other state show only the change button.
            switch (GameClient.Client.Arena.GetArenaEnterState())
            {
                case ArenaEnterState.InCD:                              // CD中的状态
                    goReset.SetActive(GameClient.Client.Arena.GetResetCDFunc().Unlocked);
                    goChange.SetActive(!GameClient.Client.Arena.GetResetCDFunc().Unlocked);
                    goDiamond.SetActive(GameClient.Client.Arena.GetResetCDFunc().Unlocked);
                    labDiamondNum.text = GameClient.Client.Arena.ResetCDGemCost.ToString();
                    goShowVIP.SetActive(false);
                    goTicket.SetActive(false);
                    break;
                case ArenaEnterState.Limited:                           // 挑战次数到达上限（需要买门票）
                    goReset.SetActive(false);
                    goShowVIP.SetActive(!GameClient.Client.Arena.GetBuyTicketFunc().Unlocked);
                    goChange.SetActive(false);
                    goDiamond.SetActive(false);
                    // The label gets the ticket cost even though the diamond flag is hidden in
                    // this state.
                    labDiamondNum.text = GameClient.Client.Arena.BuyTicketGemCost.ToString();
                    goTicket.SetActive(GameClient.Client.Arena.GetBuyTicketFunc().Unlocked);
                    break;
                case ArenaEnterState.BuyTicketLimited:                  // 门票已达到当天购买上限
                    goReset.SetActive(false);
                    goShowVIP.SetActive(true);
                    goChange.SetActive(false);
                    goDiamond.SetActive(false);
                    goTicket.SetActive(false);
                    break;
                case ArenaEnterState.CanEnter:                          // 有进入挑战的机会
                    goReset.SetActive(false);
                    goShowVIP.SetActive(false);
                    goChange.SetActive(true);
                    goDiamond.SetActive(false);
                    goTicket.SetActive(false);
                    break;
                default:
                    goReset.SetActive(false);
                    goShowVIP.SetActive(false);
                    goChange.SetActive(true);
                    goDiamond.SetActive(false);
                    goTicket.SetActive(false);
                    break;
            }
        }

        void UpdateRemain()
        {
            if (fightChance != GameClient.Client.Arena.RemainPlayTimes)
            {
                // For example, 3 plays left with a limit of 5 shows "3/5".
                labFightTimes.text = GameClient.Client.Arena.RemainPlayTimes + "/" + GameClient.Client.Arena.PlayLimit;
                fightChance = GameClient.Client.Arena.RemainPlayTimes;
            }
        }

        public void UpdateBoardData()
        {
            // A history ranking of 0 means the player has never been ranked. Otherwise the current
            // Ranking is shown, not the history one.
            if (GameClient.Client.Arena.HistroyRanking == 0)
            {
                labRanking.text = "未入榜";
            }
            else
            {
                labRanking.text = GameClient.Client.Arena.Ranking.ToString();
            }
            labBattlePower.text = GameClient.Client.Arena.DefenceTeam.TotalBattlePoint.ToString();
            labFightTimes.text = GameClient.Client.Arena.RemainPlayTimes + "/" + GameClient.Client.Arena.PlayLimit;
            // Syncs the cache so UpdateRemain does not write the same text again on the next
            // frame.
            fightChance = GameClient.Client.Arena.RemainPlayTimes;

            // Sets the countdown state at once; UpdateTime then maintains it every frame.
            if (GameClient.Client.Arena.PlayCDTime > 0)
            {
                labNextTime.gameObject.SetActive(true);
                labNextTime.text = CommonUtil.GetSimpleFormatTime(GameClient.Client.Arena.PlayCDTime);
            }
            else
            {
                labNextTime.gameObject.SetActive(false);
            }

            System.Collections.Generic.List<GameClient.HeroInfo> heros = GameClient.Client.Arena.DefenceTeam.Heros;
            // Slots past the defence team's hero count get null: with 3 heroes and 5 icons, icons
            // 3 and 4 are cleared.
            for (int i = 0; i < heroIcon.Length; i++)
            {
                if (i < heros.Count)
                {
                    heroIcon[i].SetData(heros[i]);
                }
                else
                {
                    heroIcon[i].SetData(null);
                }
            }
        }

        void SetEnemyList()
        {
            System.Collections.Generic.List<GameClient.ArenaEnemy> enemy = GameClient.Client.Arena.EnemyPlayers;
            for (int i = 0; i < enemys.Length; i++)
            {
                if (i < enemy.Count)
                {
                    enemys[i].SetData(enemy[i]);
                }
                else
                {
                    enemys[i].SetData(null);
                }
            }
            // Runs only after every item has received its enemy from the list read above.
            GameClient.Client.Arena.ReleaseData();
        }

        public void ShowFightPrepare()
        {
            // The fight prepare menu reads FightClass, so it must be set before ShowMenu.
            UIInfo.FightClass = FightPrepareClass.ArenaDefence;
            MenuRootController.instance.ShowMenu(MenuType.FightPrepare, false, 1);
        }

        public void ChangeEnemy()
        {
            // On failure the current enemy list stays as it is.
            GameClient.Client.Arena.RefreshEnemy((ret) => { if (ret) SetEnemyList(); });
        }

        public void ResetCD()
        {
            DialogRootController.instance.ShowDialog(DialogType.Notice, "是否支付 " + GameClient.Client.Arena.ResetCDGemCost + " 钻石重置战斗CD，让你的队伍可以立即进入战斗？", 
                () => 
                {
                    DialogRootController.instance.CloseDialog();
                    // The state is read when the player confirms, not when the dialog opens, so a
                    // CD that ended meanwhile reaches the NotInCD tip.
                    switch (GameClient.Client.Arena.GetResetCDState())
                    {
                        case ResetArenaCDState.CanReset:
                            GameClient.Client.Arena.ResetCD((isSuccessed) => DialogRootController.instance.ShowTipDialog("战斗CD重置成功"));
                            break;
                        case ResetArenaCDState.NoGem:
                            UIInfo.ShowNoGemTip();
                            break;
                        case ResetArenaCDState.NotInCD:
                            DialogRootController.instance.ShowTipDialog("战斗CD已结束，无需重置");
                            break;
                    }
                }, null, 2, "确 定", "取 消");
        }

        public void BuyTicket()
        {
            // TodayBuyTicket + 1 gives the ordinal of this purchase: after 2 purchases today the
            // text says the 3rd. PlayLimit is quoted as the number of fights added.
            DialogRootController.instance.ShowDialog(DialogType.Notice, "这是您今天第" + (GameClient.Client.Arena.TodayBuyTicket + 1) + "次购买门票。\n" +
                "是否要支付 " + GameClient.Client.Arena.BuyTicketGemCost + " 钻石购买门票，增加" + GameClient.Client.Arena.PlayLimit + "次挑战机会？",
                () =>
                {
                    DialogRootController.instance.CloseDialog();
                    // As with ResetCD, the state is read at confirm time, so remaining plays or
                    // the daily limit are checked against current data.
                    switch (GameClient.Client.Arena.GetBuyTicketState())
                    {
                        case BuyArenaTicketState.CanReset:
                            GameClient.Client.Arena.BuyTicket((isSuccessed) => DialogRootController.instance.ShowTipDialog("竞技场门票购买成功"));
                            break;
                        case BuyArenaTicketState.HasRemainPlayTimes:
                            DialogRootController.instance.ShowTipDialog("挑战次数有剩余，无需购买门票");
                            break;
                        case BuyArenaTicketState.Limited:
                            DialogRootController.instance.ShowTipDialog("达到购买次数上限");
                            break;
                        case BuyArenaTicketState.NoGem:
                            UIInfo.ShowNoGemTip();
                            break;
                    }
                }, null, 2, "确 定", "取 消");
        }
    }
}
