/*
 * Tests of the guild war screens drive the game through its UI against an in-process server whose
 * JSON state is seeded beforehand and read back afterwards under its Sync lock. Every test starts
 * with OpenGuildWar, which writes guild membership, the war team and today's sign-up for player
 * 10001 before EnterGame, then walks to the war board with the clock set to a fight time. The
 * fight test plays a battle, kills every enemy and follows the win into the board's score, both
 * rounds' rankings and the stored score arrays. The other tests read the first round's rankings
 * and a ranked player's info dialog, or the player's and the guild's fight logs.
 */
using System.Text.Json.Nodes;
using BronzeKnight.Host;
using Game;
using GameClient;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class BossTests
    {
        /// <summary>
        /// Path of the rankings dialog, which two tests open from the war board's RankButton.
        /// </summary>
        private const string WarRank = "UI/Dialog/Panel0/GuildAcrossRankDialog";

        /// <summary>A member of the seeded guild "铁血军团", signed up today, at the fight time: taps the Guild building and
        /// presses the guild's war button.</summary>
        private static void OpenGuildWar(Game game)
        {
            // The same Sync lock the tests take when reading server state back guards these
            // writes.
            lock (game.Server.State.Sync)
            {
                // Makes player 10001 an ordinary member in the member list of guild 1001.
                game.Server.State.Root["Guilds"]["1001"]["Members"]["10001"] = (int)GuildDuty.Member;
                game.Server.State.Players["10001"]["Player"]["Guild"] = new JsonObject { ["ID"] = "1001", ["Name"] = "铁血军团" };
                // The war team lists guild IDs 1001 and 1002.
                game.Server.State.Players["10001"]["GuildAcross"] = new JsonObject { ["Team"] = new JsonArray(1001, 1002) };
                game.Server.State.Players["10001"]["Today"]["GuildAcross"] = new JsonObject { ["SignedUp"] = true };
            }
            game.EnterGame();
            MenuReady(game);
            Game.Tap("Guild");
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/GuildBoard/GuildAcross")), "guild");
            // The clock is set only after the guild board is up and before the war button is
            // pressed; the wait below checks for the "战 斗" label on FightButton.
            SetClock(System.DayOfWeek.Wednesday, 15, 0);
            Launcher.Press("UI/Menu/GuildBoard/GuildAcross");
            Assert.True(game.RunUntil(() => Launcher.IsShown(GuildWar) && game.Text(GuildWar + "/FightButton/Label") == "战 斗"), "war board");
        }

        /// <summary>
        /// Reads the UILabel at a child path of a list row; Transform.Find returns null for a
        /// missing path, so a wrong path fails the test with an exception instead of a false
        /// assertion.
        /// </summary>
        private static string RowText(Transform row, string path)
        {
            return row.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void Guild_war_fight_shows_both_teams_and_a_win_scores_for_player_and_guild_in_the_stage()
        {
            using (var game = new Game())
            {
                OpenGuildWar(game);
                Launcher.Press(GuildWar + "/FightButton");
                // Pressing fight first opens the team info dialog for the matched opponent, before
                // any battle starts.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GuildAcrossTeamInfo), "matched");
                Assert.Equal("s2_2区", game.Text("UI/Dialog/Panel0/GuildAcrossTeamInfoDialog/Server"));
                Launcher.Press("UI/Dialog/Panel0/GuildAcrossTeamInfoDialog/FightButton");
                const string Play = "UI/Menu/ArenaPlayBoard/Play";
                // Gets a longer limit of 20, since loading the arena, its board and the first
                // enemy takes longer than a dialog does.
                Assert.True(game.RunUntil(() => GameManager.ins != null && GameManager.ins.gameStarted && Launcher.IsShown(Play)
                    && global::Game.ArenaEnemy.arenaEnemies[0] != null, 20), "battle started");
                // Team0 is the player's side and Team1 the opponent's: the opponent fields one
                // hero, while the player has at least two.
                Assert.Equal("测试玩家", game.Text(Play + "/Team0/Name"));
                Assert.Equal("远征骑士", game.Text(Play + "/Team1/Name"));
                Assert.Equal("5", game.Text(Play + "/Team1/Level"));
                Assert.True(Launcher.IsShown(Play + "/Team1/Hero0"));
                Assert.False(Launcher.IsShown(Play + "/Team1/Hero1"));
                Assert.True(Launcher.IsShown(Play + "/Team0/Hero1"));

                // Ends the fight at once: every living enemy takes 1,000,000 damage credited to
                // the first hero, and null or dead entries are skipped.
                foreach (var e in global::Game.ArenaEnemy.arenaEnemies)
                {
                    if (e != null && e.characterHealth.isAlive)
                        e.characterHealth.Damage(1000000f, false, false, Hero.heros[0]);
                }
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/ArenaVictoryBoard/Back"), 30), "victory");
                // Sends OnClick straight to the Back button's object, so the click does not go
                // through Launcher.Press.
                UICamera.Notify(game.Find("UI/Menu/ArenaVictoryBoard/Back"), "OnClick", null);
                // A win is worth 3 points, which the board's Score label shows on return.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.GuildAcross && game.Text(GuildWar + "/Score") == "3", 15), "back on the board");

                // Wednesday is the second round: the guild's 12 points there become 15, and the player is ranked behind 远征骑士's 10
                Launcher.Press(GuildWar + "/RankButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(WarRank) && game.Text(WarRank + "/MyRank") == "2"), "rankings");
                Assert.Equal("15", game.Text(WarRank + "/GuildScore"));
                Assert.Equal("2", game.Text(WarRank + "/GuildRank"));
                // Rows can arrive after the dialog shows, so the count is awaited rather than read
                // once.
                Transform players = game.Find(WarRank + "/Rank/Players/List").transform;
                Assert.True(game.RunUntil(() => players.childCount == 2));
                Assert.Equal("测试玩家", RowText(players.GetChild(1), "Name"));

                // the first round, which the player did not fight: no rank of his there
                Launcher.Press(WarRank + "/InitFight");
                Assert.True(game.RunUntil(() => game.Find(WarRank + "/Rank/Guilds/List").transform.childCount == 3), "first round");
                Assert.Equal("无", game.Text(WarRank + "/MyRank"));
                lock (game.Server.State.Sync)
                {
                    // Each Scores array holds one entry per round: the entry at index 1 reads 20
                    // for round one and 15 (12 + 3) for round two, and the player's null marks the
                    // round he did not fight.
                    Assert.Equal("[20,15]", game.Server.State.Root["GuildAcrossGuilds"][1]["Scores"].ToJsonString());
                    Assert.Equal("[null,3]", game.Server.State.Players["10001"]["GuildAcross"]["Scores"].ToJsonString());
                }
            }
        }

        [Fact]
        public void Guild_war_rankings_of_the_first_round_and_a_player_s_server()
        {
            using (var game = new Game())
            {
                OpenGuildWar(game);
                Launcher.Press(GuildWar + "/RankButton");
                // The current round's list has two guilds; the first round adds a third.
                Assert.True(game.RunUntil(() => Launcher.IsShown(WarRank) && game.Find(WarRank + "/Rank/Guilds/List").transform.childCount == 2), "rankings");

                // the first round had a third guild, since knocked out
                Launcher.Press(WarRank + "/InitFight");
                Transform guilds = game.Find(WarRank + "/Rank/Guilds/List").transform;
                Assert.True(game.RunUntil(() => guilds.childCount == 3), "first round");
                Assert.Equal("落日", RowText(guilds.GetChild(2), "Name"));
                Assert.Equal("20", game.Text(WarRank + "/GuildScore"));
                Transform players = game.Find(WarRank + "/Rank/Players/List").transform;
                Assert.Equal(2, players.childCount);
                Assert.Equal("骑士甲", RowText(players.GetChild(1), "Name"));
                Assert.Equal("无", game.Text(WarRank + "/MyRank"));

                // Clicks the first player row, 远征骑士, to open that player's info.
                UICamera.Notify(players.GetChild(0).gameObject, "OnClick", null);
                // over the rankings: the next dialog panel
                const string Info = "UI/Dialog/Panel1/GuildAcrossPlayerInfoDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Info)), "player info");
                Assert.Equal("远征骑士", game.Text(Info + "/Icon/Name"));
                Assert.Equal("s2_2区", game.Text(Info + "/Server"));
                Assert.Equal("远征军", game.Text(Info + "/Guild"));
                // Shows that player's first-round score of 6.
                Assert.Equal("6", game.Text(Info + "/Score"));
            }
        }

        [Fact]
        public void Guild_war_the_guild_log_shows_the_members_fights()
        {
            using (var game = new Game())
            {
                OpenGuildWar(game);
                Launcher.Press(GuildWar + "/LogButton");
                const string Log = "UI/Dialog/Panel0/GuildAcrossLogDialog";
                // Before any fight of the player's own, his log shows only the NoInfo placeholder.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Log + "/NoInfo")), "my log: no fight yet");

                Launcher.Press(Log + "/GuildLog");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Log + "/Content") && game.Find(Log + "/Content/Scroll/List").transform.childCount == 2), "guild log");
                // Checks the second row: the fight of member 骑士甲 of the player's guild against
                // 远征骑士.
                Transform fight = game.Find(Log + "/Content/Scroll/List").transform.GetChild(1);
                Assert.Equal("骑士甲", RowText(fight, "Content/Our/Name"));
                Assert.Equal("远征骑士", RowText(fight, "Content/Their/Name"));
                Assert.Equal("铁血军团", RowText(fight, "Content/MyGuild"));
            }
        }
    }
}
