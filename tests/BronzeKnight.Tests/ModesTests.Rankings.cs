/*
 * Tests the ranking screens: the rankings board's Arena, Campaign, World Boss and Artifact tabs,
 * and the glory board with its ranking and rule dialogs. Each test writes rival players' records
 * straight into the server's state under its Sync lock, enters the game and opens the board. The
 * expected order and ranks therefore follow from the seeded numbers. OpenRanking is the shared way
 * into the rankings board and returns its rows typed for the tab.
 */
using System.Linq;
using System.Text.Json.Nodes;
using BronzeKnight.Host;
using GameClient;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    /// <summary>
    /// The rankings a player opens: the rankings board's tabs and rows, the glory board's ranks and its ranking dialog.
    /// </summary>
    public partial class ModesTests
    {
        /// <summary>
        /// RankTabs ends in a slash, so a tab name can be appended to form the tab's node path.
        /// </summary>
        private const string RankTabs = "UI/Menu/RankingBoard/Tabs/";

        /// <summary>The rankings board from its building, on a tab, once it lists count rows of the tab's kind.</summary>
        internal static T[] OpenRanking<T>(Game game, string tab, int count) where T : BaseListItem
        {
            Game.Tap("Rank");
            // RankingBoard.instance is read below only after this wait has seen it non-null.
            Assert.True(game.RunUntil(() => RankingBoard.instance != null && Launcher.IsShown(RankTabs + tab)));
            Launcher.Press(RankTabs + tab);
            // The World Boss tab fills its own table's list rather than the board's common one, so
            // the list to wait on depends on the tab.
            var list = tab == "WorldBoss" ? RankingBoard.instance.tableWorldBoss.scrollContent : RankingBoard.instance.scrollContent;
            // Waiting on both the row count and every row's type keeps a list from another tab
            // from passing, and the Cast below then cannot fail.
            Assert.True(game.RunUntil(() => list.getItemList().Length == count && list.getItemList().All(r => r is T)), tab + " rows");
            return list.getItemList().Cast<T>().ToArray();
        }

        [Fact]
        public void Arena_ranking_row_shows_that_player_s_defence_team()
        {
            const string Team = "UI/Dialog/Panel0/TeamInfoDialog";
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // Player 10002 gets a single level 9 hero and arena ranking 7, making it the
                    // seventh of the seven arena rows.
                    var knight = game.Server.State.Players["10002"].AsObject();
                    knight["Hero"] = JsonNode.Parse("{\"1002\": {\"ID\": 1002, \"Rank\": 1, \"Rating\": 1, \"Level\": 9, \"Exp\": 0, \"Skill\": [1, 1, 1, 1], \"Equip\": [null, null, null, null, null, null]}}");
                    knight["Arena"] = JsonNode.Parse("{\"Ranking\": 7, \"Team\": [1002]}");
                }
                game.EnterGame();
                var rows = OpenRanking<RankingItem>(game, "Arena", 7);

                // rows[6] is the seventh row, the one for ranking 7.
                UICamera.Notify(rows[6].gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => Launcher.IsShown(Team) && game.Text(Team + "/ID") == "10002"));
                Assert.Equal("7", game.Text(Team + "/Ranking"));
                Assert.Equal("骑士甲", game.Text(Team + "/Player/Name"));
                Assert.Equal("Lv.9", game.Text(Team + "/Heros/Hero0/Level"));
                // The defence team has one hero, so the second slot's icon stays hidden.
                Assert.False(Launcher.IsShown(Team + "/Heros/Hero1/Icon"));
            }
        }

        [Fact]
        public void Glory_board_and_its_ranking_list_the_players_by_glory_score()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // Scores of 1500, 1020 and 200 set the order 10002, the player, 10003; their
                    // win counts are 5, 3 and none, and none shows as 0.
                    Player(game)["Glory"] = JsonNode.Parse("{\"Score\": 1020, \"HistoryScore\": 1020, \"WinCount\": 3}");
                    game.Server.State.Players["10002"]["Glory"] = JsonNode.Parse("{\"Score\": 1500, \"WinCount\": 5}");
                    game.Server.State.Players["10003"]["Glory"] = JsonNode.Parse("{\"Score\": 200}");
                }
                game.EnterGame();
                Game.Tap("Glory");
                // Three rows means every seeded glory player is listed, including 10003 with only
                // 200.
                Assert.True(game.RunUntil(() => GloryBoard.Ins != null && GloryBoard.Ins.rankBoard.scrollContent.getItemList().Length == 3));
                var rows = GloryBoard.Ins.rankBoard.scrollContent.getItemList().Cast<RankListItem>().ToArray();
                Assert.StartsWith("骑士甲", rows[0].playerIcon.labName.text);
                Assert.Equal("1500", rows[0].integral.text);
                Assert.Equal("5", rows[0].VicNum.text);
                Assert.Equal("3", rows[1].VicNum.text);
                Assert.Equal("0", rows[2].VicNum.text);

                Launcher.Press("UI/Menu/GloryBoard/RankingButton");
                Assert.True(game.RunUntil(() => GloryRankingDialog.instance != null && GloryRankingDialog.instance.scrollContent.getItemList().Length == 3));
                var ranking = GloryRankingDialog.instance;
                // Index 1 is the player's own row, which matches the 2 shown as the player's rank.
                Assert.StartsWith("测试玩家", ((RankListItem)ranking.scrollContent.getItemList()[1]).playerIcon.labName.text);
                Assert.Equal("2", ranking.labRankingText.text);
                Assert.False(ranking.goNoRank.activeSelf);
                // The dialog is closed so the rule button on the glory board can be pressed.
                Game.Back("GloryRankingDialog");

                // the rules: the player's grade and what the ranking earns at the season's end, and the rewards of each ranking
                const string Rule = "UI/Dialog/Panel0/GloryRuleDialog/Scroll/Table";
                Launcher.Press("UI/Menu/GloryBoard/RuleButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Rule + "/Rewards/Tip3")));
                Assert.Equal("你的荣耀战场段位是白银,保持当前段位,在赛季结束时可领取奖励为：", game.Text(Rule + "/Tip"));
                Assert.Equal("钻石", game.Text(Rule + "/NowReward/Item0/Name"));
                Assert.Equal("x300", game.Text(Rule + "/NowReward/Item0/Amount"));
                Assert.Equal("x5", game.Text(Rule + "/NowReward/Item2/Amount"));
                Assert.Equal("x500", game.Text(Rule + "/Rewards/Tip0/Item0/Amount"));
                Assert.Equal("x20000", game.Text(Rule + "/Rewards/Tip3/Item1/Amount"));
                // The last reward tier lists only two items, so its third slot is hidden.
                Assert.False(Launcher.IsShown(Rule + "/Rewards/Tip3/Item2"));
            }
        }

        [Fact]
        public void Campaign_ranking_lists_the_players_by_their_stars()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // Stars are summed clear ranks: the player's 3+2 gives 5 and player 10004's
                    // 3+3+3 gives 9, so 10004 leads and the player is second.
                    Player(game)["Campaign"]["Info"] = JsonNode.Parse("{\"101\": {\"ClearRank\": 3}, \"102\": {\"ClearRank\": 2}}");
                    game.Server.State.Players["10004"]["Campaign"] = JsonNode.Parse("{\"Info\": {\"101\": {\"ClearRank\": 3}, \"102\": {\"ClearRank\": 3}, \"103\": {\"ClearRank\": 3}}}");
                }
                game.EnterGame();
                var rows = OpenRanking<PlayerRankingItem>(game, "Campaign", 2);

                Assert.Equal("战役之星排行榜", RankingBoard.instance.labTitle.text);
                Assert.Equal("骑士丙", rows[0].playerIcon.labName.text);
                Assert.Equal("战役之星：9", rows[0].labScore.text);
                Assert.Equal("战役之星：5", rows[1].labScore.text);
                Assert.Equal("2", RankingBoard.instance.labRankingText.text);
                Assert.Equal("战役之星：5", RankingBoard.instance.labRankingInfo.text);
            }
        }

        [Fact]
        public void World_boss_ranking_shows_the_last_fought_boss_and_its_damage_ranking()
        {
            using (var game = new Game())
            {
                // Seeds one world boss room fought 3600 seconds before now, with 1000 damage from
                // 10002 and 500 from 10001. The 500 appears below as the player's own damage,
                // which ranks second.
                lock (game.Server.State.Sync)
                    game.Server.State.Root["BossRooms"] = JsonNode.Parse("{\"WorldBoss:1\": {\"TotalDamage\": 1500, \"Time\": " + (GameServer.ServerState.Now - 3600)
                        + ", \"Players\": {\"10001\": {\"TotalDamage\": 500}, \"10002\": {\"TotalDamage\": 1000}}}}");
                game.EnterGame();
                var rows = OpenRanking<PlayerRankingItem>(game, "WorldBoss", 2);

                var table = RankingBoard.instance.tableWorldBoss;
                Assert.Equal("世界BOSS排行榜", RankingBoard.instance.labTitle.text);
                // The common table is hidden while the world boss table is in use.
                Assert.False(RankingBoard.instance.goCommonTable.activeSelf);
                Assert.Equal("骑士甲", rows[0].playerIcon.labName.text);
                Assert.Equal("总伤害：1000", rows[0].labScore.text);
                Assert.Equal("2", table.labRanking.text);
                Assert.Equal("我的伤害：500", table.labMyDamage.text);
                // The boss name comes from the client's world boss entry 1, the same id as in the
                // room key.
                Assert.Equal(Client.WorldBoss[1].Data.Boss.Name, table.labBossName.text);
            }
        }

        [Fact]
        public void Artifact_ranking_lists_the_players_main_artifacts_by_battle_power()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // Battle powers of 300 for the player and 900 for 10002 order the rows, and
                    // 10002's artifact level 4 shows on the first row's icon.
                    Player(game)["Player"]["Artifact"] = JsonNode.Parse("{\"ID\": 1, \"Index\": 0, \"Level\": 1, \"Exp\": 0, \"MainSkill\": 9101, \"Skill\": [1, 2, 3]}");
                    Player(game)["Player"]["ArtifactBattlePower"] = 300;
                    game.Server.State.Players["10002"]["Player"]["Artifact"] = JsonNode.Parse("{\"ID\": 2, \"Index\": 0, \"Level\": 4, \"Exp\": 0, \"MainSkill\": 9102, \"Skill\": [1, 2, 3]}");
                    game.Server.State.Players["10002"]["Player"]["ArtifactBattlePower"] = 900;
                }
                game.EnterGame();
                var rows = OpenRanking<ArtifactRankingItem>(game, "Artifact", 2);

                Assert.Equal("骑士甲", rows[0].playerIcon.labName.text);
                Assert.Equal("Lv.4", rows[0].ArtifactIcon.labLevel.text);
                Assert.Equal("测试玩家", rows[1].playerIcon.labName.text);
                Assert.Equal("2", RankingBoard.instance.labRankingText.text);
            }
        }
    }
}
