/*
 * Runs the season side of the glory board: the season title, the live countdown, the rank list,
 * and the buttons for defence team, tickets, VIP and entering a match. Every button checks IsOpen
 * first and only shows a tip while the season is closed. The entry button reads the service's
 * enter state and either opens the prepare dialog or offers one of the two purchase flows.
 * TocharNum turns the season number into Chinese numerals for the title.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /* CS.UI.RankBoard */
    public class RankBoard : MonoBehaviour
    {
        public UILabel Season;
        public UILabel LastTime;
        public AdvenceListContent scrollContent;
        public GameObject ChangeDefenceButton;
        public GameObject Map;
        public GameObject BuyTicket;
        public GameObject ShowVIP;
        public GameObject prepareDialog;

        /// <summary>
        /// Maps the digits 0 to 9 to Chinese numerals. 0 maps to an empty string, so tens like 20
        /// get no trailing digit.
        /// </summary>
        private Dictionary<int, string> dic = new Dictionary<int, string>();

        public void Awake()
        {
            dic.Add(0,string.Empty);
            dic.Add(1,"一");
            dic.Add(2,"二");
            dic.Add(3,"三");
            dic.Add(4,"四");
            dic.Add(5,"五");
            dic.Add(6,"六");
            dic.Add(7,"七");
            dic.Add(8,"八");
            dic.Add(9,"九");
        }


        /// <summary>
        /// This runs every frame so the countdown label keeps ticking. It shows the time left until
        /// close while open, and the time until the next opening otherwise.
        /// </summary>
        public void Update()
        {
            if (GameClient.Client.Glory.IsOpen)
            {
                LastTime.text = "（距结束还有"+CommonUtil.GetDayOrTime( GameClient.Client.Glory.TimeBoforeClose)+"）";
            }
            else
            {
                LastTime.text = "（距下一场开始还有" + CommonUtil.GetDayOrTime(GameClient.Client.Glory.TimeBeforeOpen) + "）";
            }
        }

        public void UpdateInfo()
        {
            // Any prepare dialog left open is hidden whenever the board is redrawn.
            prepareDialog.SetActive(false);
            Season.text = "第"   + TocharNum(GameClient.Client.Glory.season)+"赛季";                
            List<object> tempList = new List<object>();
            for (int i = 0; i < GameClient.Client.Glory.RankList.Count; i++)
            {
                tempList.Add(GameClient.Client.Glory.RankList[i]);
            }
            scrollContent.setData(tempList);
        }

        public void ChangeDefenceButtonClick()
        {
            if (GameClient.Client.Glory.IsOpen)
            {
                MenuRootController.instance.ShowMenu(MenuType.GloryTeam, false,1);
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("赛季还未开启");
            }
        }

        /// <summary>
        /// Despite its name, this opens the VIP info view. The match-entry prompt for an exhausted
        /// buy limit sends players here.
        /// </summary>
        public void BuyTicketClick()
        {
            if (GameClient.Client.Glory.IsOpen)
            {
            UIInfo.ShowVIPInfo(0);
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("赛季还未开启");
            }
        }


        public void ShowVIPClick()
        {
            if (GameClient.Client.Glory.IsOpen)
            {

                // This checks the buy-ticket feature lock before any prompt, and shows the lock's
                // own description as the tip.
                if (!GameClient.Client.Glory.GetBuyTicketFunc().Unlocked)
                {
                    DialogRootController.instance.ShowTipDialog(GameClient.Client.Glory.GetBuyTicketFunc().Description);
                    return;
                }
                // The prompt numbers the purchase as TodayBuyTicket + 1 and quotes the gem cost
                // and PlayLimit as the plays gained. For example, with 0 bought today it says this
                // is the 1st purchase.
                DialogRootController.instance.ShowDialog(DialogType.Notice, "这是您今天第" + (GameClient.Client.Glory.TodayBuyTicket + 1) + "次购买门票。\n是否要支付 " + GameClient.Client.Glory.BuyTicketGemCost + " 钻石购买门票，增加" + GameClient.Client.Glory.PlayLimit + "次挑战机会？",
                    () => {
                        DialogRootController.instance.CloseDialog();
                        // The purchase state is read only after the player confirms, so the prompt
                        // can appear even when buying will be refused.
                        switch (GameClient.Client.Glory.GetBuyTicketState())
                        {
                            case GameClient.BuyGloryTicketState.CanReset:
                                // A successful purchase runs the full GloryBoard refresh, which
                                // fetches from the service again, rather than only redrawing.
                                GameClient.Client.Glory.BuyTicket((isSuccessed) => { if (isSuccessed) { GloryBoard.Ins.UpdateInfos(); DialogRootController.instance.ShowTipDialog("荣耀战场门票购买成功"); } });
                                break;
                            case GameClient.BuyGloryTicketState.HasRemainPlayTimes:
                                DialogRootController.instance.ShowTipDialog("挑战次数有剩余，无需购买门票");
                                break;
                            case GameClient.BuyGloryTicketState.Limited:
                                DialogRootController.instance.ShowTipDialog("达到购买次数上限");
                                break;
                            case GameClient.BuyGloryTicketState.NoGem:
                                UIInfo.ShowNoGemTip();
                                break;
                            default:
                                break;
                        }
                    }, null, 2, "确 定", "取 消");

            }
            else
            {
                DialogRootController.instance.ShowTipDialog("赛季还未开启");
            }
        }
        

        public void MapButtonClick()
        {
            if (GameClient.Client.Glory.IsOpen)
            {
                // A missing team or an empty team stops entry before any sound or state check.
                if (GameClient.Client.Glory.Team == null || GameClient.Client.Glory.Team.ActualCount <= 0)
                {
                    DialogRootController.instance.ShowTipDialog("请先设置出战队伍哦！");
                }
                else
				{
					// The start sound plays in every branch below, including the ones that only
					// offer a purchase.
					AudioController.Instance.SetAudio(AudioName.Audio_Start_Fight, false, AudioState.Play);
					switch (GameClient.Client.Glory.GetGloryEnterState())
					{
						case GameClient.GloryEnterState.CanEnter:
							prepareDialog.SetActive(true);
							break;
						// When the ticket buy limit is reached, the prompt offers VIP and routes
						// to BuyTicketClick, which opens the VIP info.
						case GameClient.GloryEnterState.BuyTicketLimited:
							DialogRootController.instance.ShowDialog(DialogType.Notice, "挑战次数已用完，是否查看VIP？", () => {
								DialogRootController.instance.CloseDialog();
								GloryBoard.Ins.rankBoard.BuyTicketClick();
							}, null, 2, "确 定", "取 消");
							break;
						// When plays run out, the prompt offers a ticket and routes to
						// ShowVIPClick, which runs the purchase flow.
						case GameClient.GloryEnterState.Limited:
							DialogRootController.instance.ShowDialog(DialogType.Notice, "挑战次数已用完，是否购买荣耀场门票？", () => {
								DialogRootController.instance.CloseDialog();
								GloryBoard.Ins.rankBoard.ShowVIPClick();
							}, null, 2, "确 定", "取 消");
							break;
						// Any other enter state also opens the prepare dialog, just like CanEnter.
						default:
							prepareDialog.SetActive(true);
							break;
					}
				}

			}
            else
            {
                DialogRootController.instance.ShowTipDialog("赛季还未开启");
            }
        }

        /// <summary>
        /// Splits the season into tens and units. For example, 7 gives "七", 10 gives "十" plus an
        /// empty string, 15 gives "十五", and 23 gives "二十三".
        /// </summary>
        public string TocharNum(int season)
        {
            int a = season / 10;
            int b = season % 10;
            if (a == 0)
            {
                return dic[b];
            }
            else if (a == 1)
            {
                return "十"+dic[b];
            }
            else
            {
                return dic[a]+"十"+dic[b];
            }
        }
    }
}
