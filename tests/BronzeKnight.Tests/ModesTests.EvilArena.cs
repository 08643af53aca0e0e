/*
 * Drives one Evil Arena session end to end: buy the evil buff, save a two-hero team, win a
 * challenge on auto and become champion, then drop the ranger and lose. Each step presses or
 * notifies a UI node, waits with RunUntil for the next board, and then checks labels on the client
 * and the player's JSON on the server under its Sync lock. The steps depend on each other, because
 * the gem total, the saved team and the remaining challenge count all carry forward.
 */
using BronzeKnight.Host;
using Game;
using GameClient;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class ModesTests
    {
        [Fact]
        public void Evil_arena_set_a_team_beat_the_defender_on_auto_and_become_champion()
        {
            const string Evil = "UI/Menu/EvilArenaBoard";
            const string Team = "UI/Menu/WorldBossTeamBoard";
            using (var game = new Game())
            {
                // Raising hero 1002 to level 10 is what the later Lv.10 label on the ranger's icon
                // checks.
                lock (game.Server.State.Sync)
                    Player(game)["Hero"]["1002"]["Level"] = 10;
                EnterBattleReady(game);
                // Waits for the loader to report LoadType.None, so the arena tap lands on a
                // settled screen.
                Assert.True(game.RunUntil(() => LoadRootController.instance.CurrentType() == LoadType.None, 10));
                Game.Tap("Arena");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Arena + "/EvilArenaButton")), "arena board");
                Launcher.Press(Arena + "/EvilArenaButton");
                // The board counts as ready only once its buff list holds one row, so the lookup
                // below finds that row.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Evil) && game.Find(Evil + "/Buff/Scroll/List").transform.childCount == 1), "evil arena board");
                Assert.Equal("守擂者", game.Text(Evil + "/Defender/Name"));
                Assert.Equal("02:00:00", game.Text(Evil + "/Defender/Time"));
                Assert.Equal("3", game.Text(Evil + "/ChallengeTimes"));
                var buff = game.Find(Evil + "/Buff/Scroll/List").GetComponentInChildren<WorldBossBuffItem>();
                Assert.Equal("邪恶之力", buff.labName.text);
                // Before a win the board shows the buff panel and hides the reward panel by alpha;
                // the win swaps them.
                Assert.Equal(1f, game.Find(Evil + "/Buff").GetComponent<UIWidget>().alpha);
                Assert.Equal(0f, game.Find(Evil + "/Reward").GetComponent<UIWidget>().alpha);

                // the evil buff sells at its EvilBuff row's price
                UICamera.Notify(buff.transform.Find("BuyButton").gameObject, "OnClick", null);
                const string Buy = "UI/Dialog/Panel0/WorldBossBuyBuffDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Buy)), "buy dialog");
                Assert.Equal("20", game.Text(Buy + "/Price"));
                Launcher.Press(Buy + "/BuyButton");
                Assert.True(game.RunUntil(() => game.Text(Tip + "/Text") == "购买成功"), "bought");
                // Paying the price of 20 takes the gem count from 500 to 480.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "480"));
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)Player(game)["Bag"]["511"]);

                Launcher.Press(Evil + "/TeamButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Team) && game.Find(Team + "/Heros/List").transform.childCount == 2), "team board");
                UICamera.Notify(game.Find(Team + "/Heros/List").transform.GetChild(0).gameObject, "OnClick", null);
                // Tapping row 0 and then row 1 fills the team in that order, so the saved team
                // reads 1002, then 1001, then an empty third slot.
                UICamera.Notify(game.Find(Team + "/Heros/List").transform.GetChild(1).gameObject, "OnClick", null);
                Launcher.Press(Team + "/SaveButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.EvilArena && Launcher.IsShown(Evil)), "back on the board");
                lock (game.Server.State.Sync)
                    Assert.Equal("[1002,1001,null]", Player(game)["EvilArena"]["Team"].ToJsonString());

                Launcher.Press(Evil + "/ChallengeButton");
                // global:: makes Game here the namespace rather than the Game type the test uses;
                // the wait ends once the first arena enemy exists.
                Assert.True(game.RunUntil(() => GameManager.ins != null && GameManager.ins.gameStarted && global::Game.ArenaEnemy.arenaEnemies[0] != null), "battle started");
                Assert.IsType<GameModeArena>(GameManager.ins.gameModeBase);
                Assert.Equal("守擂者", game.Text("UI/Menu/ArenaPlayBoard/Play/Team1/Name"));
                // The battle runs with no input, and 60 is the wait limit for it to reach the
                // victory menu.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.ArenaVictory, 60), "won on auto");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/ArenaVictoryBoard/Back")));
                Launcher.Press("UI/Menu/ArenaVictoryBoard/Back");
                Assert.True(game.RunUntil(() => GameManager.ins == null && MainNGUIController.Instance.CurrentMenuType == MenuType.EvilArena && Launcher.IsShown(Evil)), "back to the evil arena");
                Assert.Equal(1f, game.Find(Evil + "/Reward").GetComponent<UIWidget>().alpha);
                Assert.Equal(0f, game.Find(Evil + "/Buff").GetComponent<UIWidget>().alpha);
                Assert.Equal("100", game.Text(Evil + "/Reward/BotCoin"));
                Assert.Equal("5000", game.Text(Evil + "/Reward/Gold"));
                // One challenge is spent: the board's count drops from 3 to 2, and the server's
                // PlayTimes matches it.
                Assert.Equal("2", game.Text(Evil + "/ChallengeTimes"));
                lock (game.Server.State.Sync)
                {
                    Assert.True((bool)Player(game)["EvilArena"]["IsChampion"]);
                    Assert.Equal(2, (int)Player(game)["EvilArena"]["PlayTimes"]);
                }

                // alone the knight loses to the defender
                Launcher.Press(Evil + "/TeamButton");
                // This time the board's Team list holds the two saved heroes, and child 0 is the
                // ranger at level 10.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Team) && game.Find(Team + "/Team/List").transform.childCount == 2), "team board");
                var ranger = game.Find(Team + "/Team/List").transform.GetChild(0);
                Assert.Equal("Lv.10", ranger.Find("Icon/Level").GetComponent<UILabel>().text);
                // Clicking a team member removes it, which leaves the knight to fight alone.
                UICamera.Notify(ranger.gameObject, "OnClick", null);
                Launcher.Press(Team + "/SaveButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.EvilArena && Launcher.IsShown(Evil)), "back on the board");
                Launcher.Press(Evil + "/ChallengeButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Defeat, 60), "lost on auto");
                Assert.True(Launcher.IsShown("UI/Menu/DefeatBoard"));
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)Player(game)["EvilArena"]["PlayTimes"]);
                // the defeat board's way back leads to the evil arena board
                Launcher.Press("UI/Menu/DefeatBoard/Back");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.EvilArena && Launcher.IsShown(Evil), 15), "back to the evil arena");
            }
        }
    }
}
