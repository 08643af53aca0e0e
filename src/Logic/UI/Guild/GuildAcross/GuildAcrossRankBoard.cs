/*
 * Shows the cross-server guild fight leaderboards for one promotion stage, with one list of guilds
 * and one of players. The viewed stage is kept in ShowStage. On enable it is reset to the current
 * stage, and the stage buttons change it, but only to stages the event has reached. Each change
 * requests the board for ShowStage. On success, SetData reads the client's GuildLeaders and
 * PlayerLeaders, fills both lists and the player's own rank, and updates the buttons.
 */
using System.Collections.Generic;
using GameClient;
using UnityEngine;

namespace UI
{
    public class GuildAcrossRankBoard : MonoBehaviour
    {
        public AdvenceListContent loopListGuilds;
        public AdvenceListContent loopListPlayers;
        public GameObject goNoRank;
        public GameObject goRank;
        public UILabel txtTitle;
        public UILabel txtGuildRank;
        public UILabel txtGuildScore;
        public UILabel txtMyRank;

        public CommonButton btnInitFight;
        public CommonButton btnAgainFight;
        public CommonButton btnFinalFight;

        private string strNormalButton = string.Empty;
        private string strSelectedButton = string.Empty;

        /// <summary>
        /// This field is static, so all instances share the viewed stage.
        /// </summary>
        protected static GuildAcrossPromotionStage ShowStage = GuildAcrossPromotionStage.InitFight;

        void OnEnable()
        {
            // The labels show "无" (none) until a successful response replaces them.
            txtGuildRank.text = "无";
            txtGuildScore.text = "无";
            txtMyRank.text = "无";

            ShowStage = Client.Me.Guild.GuildAcrossFight.NowPromotionStage;
            Client.Me.Guild.GuildAcrossFight.GetFightLeaderBoard(ShowStage, (ret) =>
            {
                if (ret)
                {
                    SetData(Client.Me.Guild.GuildAcrossFight.GuildLeaders, Client.Me.Guild.GuildAcrossFight.PlayerLeaders);
                }
            });
        }

        public void SetData(List<GuildAcrossLeaderInfo> guilds, List<IPlayerLeader> players)
        {
            txtTitle.text = "跨服"+ Client.Guild.GetFunc().DisplayName + "战排行榜";
            // The "no rank" placeholder is shown only when both lists are null or empty. If either
            // list has entries, the rank panel is shown.
            goNoRank.SetActive((guilds == null || guilds.Count == 0)
                                              && (players == null || players.Count == 0));
            goRank.SetActive(!goNoRank.activeSelf);

            SetGuildList(guilds);
            SetPlayerList(players);
            UpdateButton();
        }

        public void UpdateButton() 
        {
            btnAgainFight.IsEnable = Client.Me.Guild.GuildAcrossFight.NowPromotionStage == GuildAcrossPromotionStage.AgainFight ||
                Client.Me.Guild.GuildAcrossFight.NowPromotionStage == GuildAcrossPromotionStage.FinalFight;
            btnFinalFight.IsEnable = Client.Me.Guild.GuildAcrossFight.NowPromotionStage == GuildAcrossPromotionStage.FinalFight;

            // In the end only the button for the stage in ShowStage has IsEnable set.
            btnInitFight.IsEnable = ShowStage == GuildAcrossPromotionStage.InitFight;
            btnAgainFight.IsEnable = ShowStage == GuildAcrossPromotionStage.AgainFight;
            btnFinalFight.IsEnable = ShowStage == GuildAcrossPromotionStage.FinalFight;
        }
        private void SetGuildList(List<GuildAcrossLeaderInfo> guilds)
        {
            // Resetting first means a board without the player's guild shows "无". If several
            // entries are flagged IsMyGuild, the last one wins.
            txtGuildRank.text = "无";
            txtGuildScore.text = "无";
            List<object> list = new List<object>();

            // The null check is inside the loop condition, so a null list gives an empty list
            // view.
            for (int i = 0; guilds != null && i < guilds.Count; i++)
            {
                list.Add(guilds[i]);
                if (guilds[i].IsMyGuild)
                {
                    txtGuildRank.text = guilds[i].Ranking.ToString();
                    txtGuildScore.text = guilds[i].Score.ToString();
                }
            }
            loopListGuilds.setData(list);
        }
        private void SetPlayerList(List<IPlayerLeader> players)
        {
            // The player's rank resets the same way. RankingIndex is shown as stored, with no
            // offset added.
            txtMyRank.text = "无";
            List<object> list = new List<object>();
          
            for (int i = 0; players != null && i < players.Count; i++)
            {
                list.Add(players[i]);
                if (players[i].Player.IsMe)
                {
                    
                    txtMyRank.text = players[i].RankingIndex.ToString();  
                }
            }
            loopListPlayers.setData(list);
        }
        public void BtnShowInitRanking()
        {
            if (ShowStage == GuildAcrossPromotionStage.InitFight)
                return;

            ShowStage = GuildAcrossPromotionStage.InitFight;
            RefreshData();
        }
        public void BtnShowAgainRanking()
        {
            // Pressing the stage already shown does nothing.
            if (ShowStage == GuildAcrossPromotionStage.AgainFight)
                return;

            // The rematch ranking opens once the event has reached AgainFight or FinalFight.
            // Before that, a tip is shown and ShowStage is not changed.
            if (Client.Me.Guild.GuildAcrossFight.NowPromotionStage == GuildAcrossPromotionStage.AgainFight ||
                Client.Me.Guild.GuildAcrossFight.NowPromotionStage == GuildAcrossPromotionStage.FinalFight)
            {
                // ShowStage changes before the request is sent. If the request fails, the stage
                // changes but the old lists remain on screen.
                ShowStage = GuildAcrossPromotionStage.AgainFight;
                RefreshData();
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("跨服"+ Client.Guild.GetFunc().DisplayName + "战未进行到该阶段");
            }
        }
        public void BtnShowFinalRanking()
        {
            if (ShowStage == GuildAcrossPromotionStage.FinalFight)
                return;

            // The final ranking is available only during FinalFight.
            if (Client.Me.Guild.GuildAcrossFight.NowPromotionStage == GuildAcrossPromotionStage.FinalFight)
            {
                ShowStage = GuildAcrossPromotionStage.FinalFight;
                RefreshData();
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("跨服"+ Client.Guild.GetFunc().DisplayName + "战未进行到该阶段");
            }
        }
        /// <summary>
        /// Requests the board for ShowStage. Through SetData this refreshes the lists, the labels
        /// and the buttons together.
        /// </summary>
        public void RefreshData()
        {
            Client.Me.Guild.GuildAcrossFight.GetFightLeaderBoard(ShowStage, (b) =>
            {
                if (b)
                {
                    SetData(Client.Me.Guild.GuildAcrossFight.GuildLeaders, Client.Me.Guild.GuildAcrossFight.PlayerLeaders);
                }
            });
        }
    }
}
