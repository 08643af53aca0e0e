/*
 * Fills one shared leaderboard panel for whichever ranking kind is selected. OnEnable reads
 * UIInfo.ShowUIRankingType and calls SetRankingData, which resets the own-rank labels and requests
 * the matching board from a client service. Each result is handled in a callback, which chooses
 * between the common table and the world boss table. The callback then writes the player's own
 * rank, the title and the info line, tells the scroll view which row type to build and passes it
 * the entries. Whichever callback runs last decides what is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;
namespace UI
{
    public class RankingBoard : MonoBehaviour
    {
        public static RankingBoard instance;

        public AdvenceListContent scrollContent;

        public UILabel labRankingText;
        public UILabel labRanking;

        public UILabel labRankingInfo;

        public UILabel labTitle;

        public CommonPlayerIcon icon;

        /// <summary>
        /// Colour for placeholder captions such as no-rank and more-than-N; the default converts
        /// Color.red to Color32.
        /// </summary>
        public Color32 noRankColor = Color.red;

        public GameObject goCommonTable;
        public WorldBossRankingTable tableWorldBoss;

        void Awake()
        {
            // Every board that wakes overwrites this static, so with several boards alive it
            // refers to the last one.
            instance = this;
        }

        void OnEnable()
        {
            // The ranking kind must be set in UIInfo before the board is enabled; each re-enable
            // requests the board again.
            SetRankingData(UIInfo.ShowUIRankingType);
        }

        public void SetRankingData(UIRankingType _type)
        {
            // The own icon is set at once. Both own-rank labels are blanked before any request, so
            // cases that write only one label, or none, show no text left over from the previous
            // ranking kind. Those cases are a locked feature, no guild and a failed request.
            icon.SetData(Client.Me);
            labRanking.text = string.Empty;
            labRankingText.text = string.Empty;
            // There is no default case, so an unlisted type leaves both labels blank and the list
            // unchanged.
            switch (_type)
            {
                case UIRankingType.Arena:
                    // The callback receives a success flag and the arena entries. On failure, only
                    // the reset labels have changed and the scroll view keeps its old rows.
                    Client.Arena.GetLeaderBoard((ret, list) =>
                    {
                        if (ret)
                        {
                            goCommonTable.SetActive(true);
                            tableWorldBoss.gameObject.SetActive(false);
                            // When the arena is locked, only the locked notice is written and
                            // labRankingText stays blank from the reset.
                            if (Client.Arena.GetFunc().Unlocked)
                            {
                                // A rank of zero or less means unranked: labRanking gets the
                                // prefix plus a coloured placeholder and labRankingText stays
                                // empty. With rank 15, ColorText gets an empty string and
                                // labRankingText shows 15, so the number sits in its own label.
                                labRanking.text = "我的排名：" + UIData.ColorText(Client.Arena.Ranking <= 0 ? "暂无" : string.Empty, noRankColor);
                                labRankingText.text = Client.Arena.Ranking <= 0 ? string.Empty : Client.Arena.Ranking.ToString();
                            }
                            else
                            {
                                labRanking.text = "竞技场未开启";
                            }
                            labTitle.text = "竞技场排行榜";
                            labRankingInfo.text = string.Empty;
                            // The scroll view is cleared, then told which row type to build, then
                            // given the entries, and every case keeps this order.
                            scrollContent.ClearData();
                            scrollContent.item = ListItemName.ArenaRankingItem;
                            // Entries are copied into a List<object> in the order received,
                            // because the rows take untyped objects and cast them back.
                            List<object> ld = new List<object>();
                            for (int i = 0; i < list.Count; i++)
                            {
                                ld.Add(list[i]);
                            }
                            scrollContent.setData(ld);
                        }
                    });
                    break;
                case UIRankingType.Melee:
                    Client.Melee.GetLeaderboard((ret, list) =>
                    {
                        if (ret)
                        {
                            goCommonTable.SetActive(true);
                            tableWorldBoss.gameObject.SetActive(false);
                            if (Client.Melee.GetFunc().Unlocked)
                            {
                                // The melee case follows the arena flow, except that the own rank
                                // is TodayRanking.
                                labRanking.text = "我的排名：" + UIData.ColorText(Client.Melee.TodayRanking <= 0 ? "暂无" : string.Empty, noRankColor);
                                labRankingText.text = Client.Melee.TodayRanking <= 0 ? string.Empty : Client.Melee.TodayRanking.ToString();
                            }
                            else
                            {
                                labRanking.text = "实时角斗场未开启";
                            }
                            labTitle.text = "实时角斗场排行榜";
                            labRankingInfo.text = string.Empty;
                            scrollContent.ClearData();
                            scrollContent.item = ListItemName.MeleePVPRankingItem;
                            List<object> ld = new List<object>();
                            for (int i = 0; i < list.Count; i++)
                            {
                                ld.Add(list[i]);
                            }
                            scrollContent.setData(ld);
                        }
                    });
                    break;
                case UIRankingType.Guild:
                    Client.Guild.GetLeaderBoard((ret, list) =>
                    {
                        if (ret)
                        {
                            goCommonTable.SetActive(true);
                            tableWorldBoss.gameObject.SetActive(false);
                            // The own line has three outcomes: the guild feature is locked, the
                            // player is in no guild (Client.Me.Guild is null), or the guild's
                            // Ranking is shown with the zero-or-less unranked rule.
                            if (!Client.Guild.GetFunc().Unlocked)
                            {
                                labRanking.text = "公会未开启";
                            }
                            else
                            {
                                if (Client.Me.Guild == null)
                                {
                                    labRanking.text = "暂未加入公会";
                                }
                                else
                                {
                                    labRanking.text = "我的排名：" + UIData.ColorText(Client.Me.Guild.Ranking <= 0 ? "暂无" : string.Empty, noRankColor);
                                    labRankingText.text = Client.Me.Guild.Ranking <= 0 ? string.Empty : Client.Me.Guild.Ranking.ToString();
                                }
                            }
                            labTitle.text = "公会排行榜";
                            labRankingInfo.text = string.Empty;
                            scrollContent.ClearData();
                            scrollContent.item = ListItemName.GuildRankingItem;
                            List<object> ld = new List<object>();
                            for (int i = 0; i < list.Count; i++)
                            {
                                ld.Add(list[i]);
                            }
                            scrollContent.setData(ld);
                        }
                    });
                    break;
                case UIRankingType.Campaign:
                    Client.Leaderboard.GetCampaignLeaderBoard((ret, list) =>
                    {
                        if (ret)
                        {
                            goCommonTable.SetActive(true);
                            tableWorldBoss.gameObject.SetActive(false);
                            // The campaign request returns no own rank. It is found by scanning
                            // the list for an entry whose PlayerID equals Client.Me.PlayerID, and
                            // it stays empty if no entry matches.
                            string ranking = string.Empty;
                            // foreach casts each entry to IPlayerLeader, so every element of the
                            // list must implement it.
                            foreach (IPlayerLeader leader in list)
                            {
                                if (leader.Player.PlayerID == Client.Me.PlayerID)
                                {
                                    ranking = leader.RankingIndex.ToString();
                                    break;
                                }
                            }
                            if (!string.IsNullOrEmpty(ranking))
                            {
                                labRanking.text = "我的排名：";
                            }
                            else
                            {
                                // When the player is not in the list, a positive
                                // Client.Campaign.TotalRank is shown as more than list.Count
                                // places: with 50 entries and TotalRank 12, the caption reads more
                                // than 50. A TotalRank of zero shows the no-rank placeholder.
                                if (Client.Campaign.TotalRank > 0)
                                {
                                    labRanking.text = "我的排名：" + UIData.ColorText("大于" + list.Count + "名", noRankColor);
                                }
                                else
                                {
                                    labRanking.text = "我的排名：" + UIData.ColorText("暂无", noRankColor);
                                }
                            }
                            // ranking stays empty unless a matching entry was found, so the number
                            // label is blank under both not-found captions.
                            labRankingText.text = ranking;
                            // The info line shows TotalRank whether or not the player appears in
                            // the list.
                            labRankingInfo.text = "战役之星：" + Client.Campaign.TotalRank;
                            labTitle.text = "战役之星排行榜";
                            scrollContent.ClearData();
                            scrollContent.item = ListItemName.PlayerRankingItem;
                            List<object> ld = new List<object>();
                            for (int i = 0; i < list.Count; i++)
                            {
                                ld.Add(list[i]);
                            }
                            scrollContent.setData(ld);
                        }
                    });
                    break;
                case UIRankingType.Level:
                    Client.Leaderboard.GetPlayerLevelLeaderBoard((ret, list) =>
                    {
                        if (ret)
                        {
                            goCommonTable.SetActive(true);
                            tableWorldBoss.gameObject.SetActive(false);
                            string ranking = string.Empty;

                            foreach (IPlayerLeader leader in list)
                            {
                                if (leader.Player.PlayerID == Client.Me.PlayerID)
                                {
                                    ranking = leader.RankingIndex.ToString();
                                    break;
                                }
                            }
                            // The level board has no score check, so anyone missing from the list
                            // is shown as more than list.Count places, including "more than 0"
                            // when the list is empty.
                            labRanking.text = "我的排名：" + UIData.ColorText(string.IsNullOrEmpty(ranking) ? "大于" + list.Count + "名" : string.Empty, noRankColor);
                            labRankingText.text = ranking;
                            labRankingInfo.text = string.Empty;
                            labTitle.text = "团队等级排行榜";
                            scrollContent.ClearData();
                            scrollContent.item = ListItemName.PlayerRankingItem;
                            List<object> ld = new List<object>();
                            for (int i = 0; i < list.Count; i++)
                            {
                                ld.Add(list[i]);
                            }
                            scrollContent.setData(ld);
                        }
                    });
                    break;
                case UIRankingType.WorldBoss:
                    // This callback also carries a date and a WorldBossInfo, which are passed on
                    // to tableWorldBoss.
                    Client.Leaderboard.GetWorldBossLeaderBoard((ret, date, info, list) =>
                    {
                        if (ret)
                        {
                            labTitle.text = "世界BOSS排行榜";
                            // A null info switches to the common table with an emptied list and
                            // the no-rank caption; the list argument is not used in this branch.
                            if (info == null)
                            {
                                goCommonTable.SetActive(true);
                                tableWorldBoss.gameObject.SetActive(false);
                                labRanking.text = "我的排名：" + UIData.ColorText("暂无", noRankColor);
                                labRankingText.text = string.Empty;
                                labRankingInfo.text = string.Empty;
                                scrollContent.ClearData();
                            }
                            else
                            {
                                // Otherwise the world boss table fills its own labels and list,
                                // and this board's labRankingText keeps its blank reset value.
                                goCommonTable.SetActive(false);
                                tableWorldBoss.gameObject.SetActive(true);
                                tableWorldBoss.SetData(date,info, list);
                            }
                        }

                    });
                    break;
                case UIRankingType.Artifact:
                    Client.Leaderboard.GetArtifactBattlePowerBoard((ret,myRank,list)=>
                    {
                        // Unlike the other cases, the title, list clearing and table choice happen
                        // before the success check, so a failed request still shows the title over
                        // an emptied common table.
                        var func = Client.Artifact.GetFunc();
                        labTitle.text = func.DisplayName + "排行榜";
                        scrollContent.ClearData();
                        goCommonTable.SetActive(true);
                        tableWorldBoss.gameObject.SetActive(false);
                        if (ret)
                        {
                            // func.Unlocked affects only the own line; the entries are listed
                            // either way.
                            if (!func.Unlocked)
                            {
                                labRanking.text = func.DisplayName+"未开启";
                            }
                            else
                            {
                                // myRank comes straight from the callback and follows the same
                                // zero-or-less unranked rule.
                                labRanking.text = "我的排名：" + UIData.ColorText(myRank <= 0 ? "暂无" : string.Empty, noRankColor);
                                labRankingText.text = myRank <= 0 ? string.Empty : myRank.ToString();
                            }

                            scrollContent.item = ListItemName.ArtifactRankingItem;
                            var temp = new List<object>();
                            for (int i = 0; i < list.Count; i++)
                            {
                                temp.Add(list[i]);
                            }
                            scrollContent.setData(temp);
                        }
                    });
                    break;
            }
        }
    }
}
