/*
 * Checks the client's task checkers, which turn game events and the logged-in player's state into
 * each task's ProgressStr and State, and the stat counters they store on the server. One test
 * fires module events straight into EventMgr. Others seed server state before EnterGame or play a
 * top-up or a sweep through the UI, and the last follows task rows' go-to buttons to the screens
 * they open. Server state is read and written here only under State.Sync. Counters that reach the
 * server later are awaited with RunUntil before they are asserted.
 */
using BronzeKnight.Host;
using GameClient;
using System.Text.Json.Nodes;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class EconomyTests
    {
        [Fact]
        public void Task_checkers_count_the_modes_played_and_the_actions_done()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                // Task 9001 needs two stamina purchases: it reads 0/2 on entry, 1/2 after the
                // first event and stays Doing until the second.
                Assert.Equal("0/2", Client.Task[9001].ProgressStr);
                // the events as the modules send them after the action
                Client.EventMgr.SendEvent(EventEnum.Player_BuyStamina);
                Assert.Equal("1/2", Client.Task[9001].ProgressStr);
                Assert.Equal(TaskState.Doing, Client.Task[9001].State);
                // From here on, one event per checker is sent with the arguments its module
                // passes, and several results below depend on those arguments, such as the success
                // flag of Game_Mine_End.
                Client.EventMgr.SendEvent(EventEnum.Player_BuyStamina);
                Client.EventMgr.SendEvent(EventEnum.Guild_Donate, new object[] { 0 });
                Client.EventMgr.SendEvent(EventEnum.Game_Campaign_Fail, 101);
                Client.EventMgr.SendEvent(EventEnum.Game_Arena_End, true);
                Client.EventMgr.SendEvent(EventEnum.Game_Melee_End);
                Client.EventMgr.SendEvent(EventEnum.Game_Mine_Start);
                // The failed mine attack comes first, so task 9007 stays at 0/1 until the
                // successful attack sent later.
                Client.EventMgr.SendEvent(EventEnum.Game_Mine_End, false, MineOperationType.Attack);
                Client.EventMgr.SendEvent(EventEnum.Game_Mine_End, true, MineOperationType.Get);
                Client.EventMgr.SendEvent(EventEnum.Game_GuildBoss_Start, (object)null);
                Client.EventMgr.SendEvent(EventEnum.Game_WorldBoss_Enter, 1);
                Client.EventMgr.SendEvent(EventEnum.Game_Glory_End, false);
                // The AltarCall stat ends at 10 from this single event, so that checker counts
                // from the event's arguments rather than once per event.
                Client.EventMgr.SendEvent(EventEnum.Altar_Call_10, 1, 10);
                Client.EventMgr.SendEvent(EventEnum.Mercenary_End);
                Client.EventMgr.SendEvent(EventEnum.Hero_IntensifyEquipment, new object[] { 1001, 0, 1, 3 });

                // RunUntil waits for 9001 to reach Completed; the other completed tasks are then
                // checked directly.
                Assert.True(game.RunUntil(() => Client.Task[9001].State == TaskState.Completed));
                foreach (var id in new[] { 9002, 9003, 9005, 9006, 9008, 9009, 9010, 9011, 9012 })
                    Assert.Equal(TaskState.Completed, Client.Task[id].State);
                // These four checkers are only partly filled or left at zero by the events above,
                // such as 9013 at 0/100.
                Assert.Equal("1/2", Client.Task[9004].ProgressStr);
                Assert.Equal("0/1", Client.Task[9007].ProgressStr);
                Assert.Equal("0/100", Client.Task[9013].ProgressStr);
                Assert.Equal("2/3", Client.Task[9014].ProgressStr);
                // A successful attack completes 9007 at once, as the assert right after it shows
                // without waiting.
                Client.EventMgr.SendEvent(EventEnum.Game_Mine_End, true, MineOperationType.Attack);
                Assert.Equal(TaskState.Completed, Client.Task[9007].State);
                // Stats reach the server state later than the client's tasks, so the test waits
                // for the last one, MineAttack_2. The null-conditional reads keep the lambda from
                // throwing while Task or Stat is still absent.
                Assert.True(game.RunUntil(() =>
                {
                    lock (game.Server.State.Sync)
                        return game.Server.State.Player(10001)["Task"]?["Stat"]?["MineAttack_2"] != null;
                }));
                lock (game.Server.State.Sync)
                {
                    var stat = game.Server.State.Player(10001)["Task"]["Stat"];
                    // BuyStamina is 2 for the two purchase events, while MineAttack_2 is 1 even
                    // though two attack events were sent.
                    Assert.Equal(2, (int)stat["BuyStamina"]);
                    Assert.Equal(1, (int)stat["GuildDonate"]);
                    Assert.Equal(1, (int)stat["PlayArena"]);
                    Assert.Equal(10, (int)stat["AltarCall"]);
                    Assert.Equal(2, (int)stat["IntensifyRuneStone"]);
                    Assert.Equal(1, (int)stat["MineAttack_2"]);
                }
            }
        }

        [Fact]
        public void Task_checkers_of_hero_counts_and_cards_show_what_the_player_owns()
        {
            using (var game = new Game())
            {
                // Hero 1002 and the month card are set before EnterGame, so the checkers compute
                // from the state the client loads at login; the deadline is five days (5 × 86400
                // seconds) past ServerState.Now.
                lock (game.Server.State.Sync)
                {
                    var hero = game.Server.State.Player(10001)["Hero"]["1002"];
                    hero["Level"] = 10;
                    hero["Rank"] = 3;
                    hero["Rating"] = 2;
                    game.Server.State.Player(10001)["MonthCard"]["DeadLine"] = GameServer.ServerState.Now + 5 * 86400;
                }
                game.EnterGame();
                // With the seeded hero, 9020 reads 2/3 and stays Doing, while 9021 is already met.
                Assert.Equal("2/3", Client.Task[9020].ProgressStr);
                Assert.Equal(TaskState.Doing, Client.Task[9020].State);
                Assert.Equal(TaskState.Completed, Client.Task[9021].State);
                Assert.Equal("1/2", Client.Task[9022].ProgressStr);
                Assert.Equal(TaskState.Completed, Client.Task[9023].State);
                // 9024 shows the card's remaining time, which changes, so only its prefix is
                // compared.
                Assert.StartsWith("剩余", Client.Task[9024].ProgressStr);
                Assert.Equal("未购买", Client.Task[9025].ProgressStr);
                Assert.Equal(TaskState.Completed, Client.Task[9026].State);
                Assert.Equal("0/3", Client.Task[9027].ProgressStr);
                Assert.Equal("已签到", Client.Task[9028].ProgressStr);
            }
        }

        [Fact]
        public void Task_checkers_of_pay_count_a_top_up()
        {
            using (var game = new Game())
            {
                // Ten of bag item 11 make 9044 read 10/10 at login.
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Bag"]["11"] = 10;
                game.EnterGame();
                Assert.Equal("0/6", Client.Task[9040].ProgressStr);
                Assert.Equal("0/100", Client.Task[9041].ProgressStr);
                Assert.Equal("10/10", Client.Task[9044].ProgressStr);
                OpenTopUpAndPress60Gems(game);
                Assert.True(game.RunUntil(() => Client.Task[9040].State == TaskState.Completed));
                Assert.Equal("60/100", Client.Task[9041].ProgressStr);
                Assert.Equal(TaskState.Completed, Client.Task[9042].State);
                Assert.Equal("6/6", Client.Task[9043].ProgressStr); // 6 cash tickets paid
                // 9044 drops by six, from 10/10 to 4/10, and goes back to Doing.
                Assert.Equal("4/10", Client.Task[9044].ProgressStr);
                Assert.Equal(TaskState.Doing, Client.Task[9044].State);
                // PayGemStatis is awaited as the last stat; PayStatis 6 and PayGemStatis 60 match
                // the six tickets and 60 gems of the top-up.
                Assert.True(game.RunUntil(() =>
                {
                    lock (game.Server.State.Sync)
                        return game.Server.State.Player(10001)["Task"]?["Stat"]?["PayGemStatis"] != null;
                }));
                lock (game.Server.State.Sync)
                {
                    var stat = game.Server.State.Player(10001)["Task"]["Stat"];
                    Assert.Equal(6, (int)stat["PayStatis"]);
                    Assert.Equal(60, (int)stat["PayGemStatis"]);
                }
            }
        }

        [Fact]
        public void Task_checkers_of_campaigns_count_a_sweep()
        {
            using (var game = new Game())
            {
                // Campaign 101 is seeded with ClearRank 3 before login, which 9055 and 9056 show
                // as 3/6, both before and after the sweep.
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Campaign"]["Info"] = JsonNode.Parse("{\"101\": {\"ClearRank\": 3}}");
                game.EnterGame();
                Assert.Equal("3/6", Client.Task[9055].ProgressStr);
                Assert.Equal("3/6", Client.Task[9056].ProgressStr);
                // Adventure is tapped only once the background exists and no loading screen is
                // active, so the tap lands on the menu.
                Assert.True(game.RunUntil(() => BackGroundMovement.instance != null && LoadRootController.instance.CurrentType() == LoadType.None, 10));
                Game.Tap("Adventure");
                // Level0 is pressed only after its title has text, that is, once the chapter list
                // is filled.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/AdventureBoard") && game.Text("UI/Menu/AdventureBoard/Right/Levels/Level0/Title") != ""));
                Launcher.Press("UI/Menu/AdventureBoard/Right/Levels/Level0");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel0/GameLevelInfoDialog")));
                // The sweep counts as one campaign play: 9050 and 9051 complete, the other
                // campaign checkers stay at 0/1, and on the server PlayCampaign becomes 1 while
                // PlayElite is never written.
                Launcher.Press("UI/Dialog/Panel0/GameLevelInfoDialog/SweepButton");

                Assert.True(game.RunUntil(() => Client.Task[9050].State == TaskState.Completed));
                Assert.Equal(TaskState.Completed, Client.Task[9051].State);
                Assert.Equal("0/1", Client.Task[9052].ProgressStr);
                Assert.Equal("0/1", Client.Task[9053].ProgressStr);
                Assert.Equal("0/1", Client.Task[9054].ProgressStr);
                Assert.Equal("3/6", Client.Task[9055].ProgressStr);
                Assert.True(game.RunUntil(() =>
                {
                    lock (game.Server.State.Sync)
                        return game.Server.State.Player(10001)["Task"]?["Stat"]?["FinishCampaign_101"] != null;
                }));
                lock (game.Server.State.Sync)
                {
                    var stat = game.Server.State.Player(10001)["Task"]["Stat"];
                    Assert.Equal(1, (int)stat["PlayCampaign"]);
                    Assert.Null(stat["PlayElite"]);
                }
            }
        }

        /// <summary>
        /// The task list's row of a task, once its list stands.
        /// </summary>
        private static Transform TaskRow(Game game, string id)
        {
            // Each call presses the Task button again, so callers must close the task dialog
            // first; rows are found by child name, which is the task id.
            Launcher.Press("UI/Menu/TopRightBoard/List/Task");
            Transform row = null;
            Assert.True(game.RunUntil(() => (row = TaskDialog.instance?.scrollContent.transform.Find(id)) != null), "task " + id);
            return row;
        }

        [Fact]
        public void Task_go_to_buttons_open_the_screens_their_rows_name()
        {
            using (var game = new Game())
            {
                // in a guild with its campaign open, at level 1 still (team level 5 to reach)
                ModesTests.JoinGuildWithCampaign(game);
                // The level is put back to 1 after joining, so the team level 5 task in row 1 is
                // still unfinished and has its go-to button.
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Player"]["Level"] = 1;
                game.EnterGame();
                // 充值 of "VIP level 1": the top-up page on its VIP privileges
                var vip = TaskRow(game, "2").Find("GoToButton");
                Assert.Equal("充值", vip.Find("Label").GetComponent<UILabel>().text);
                UICamera.Notify(vip.gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.Diamond && DiamondDialog.instance.labTitle.text == "特权"));
                // Dialogs are closed innermost first, DiamondDialog then TaskDialog, so the next
                // TaskRow call can open the list afresh.
                Game.Back("DiamondDialog");
                Game.Back("TaskDialog");

                // 前往 of "buy 1 item in the shop": the normal store
                UICamera.Notify(TaskRow(game, "3").Find("GoToButton").gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => StoreBoard.instance != null && StoreBoard.instance.gameObject.activeInHierarchy));
                // The shop type is read from UIInfo once the store is shown, as the chapter type
                // is for the adventure map below.
                Assert.Equal(ShopType.Normal, UIInfo.ShowShopType);
                Game.Back("StoreBoard");

                // 前往 of "team level 5": the adventure map of the normal chapters
                UICamera.Notify(TaskRow(game, "1").Find("GoToButton").gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/AdventureBoard")));
                Assert.Equal(CampaignType.Normal, UIInfo.ShowChapterType);
                Game.Back("AdventureBoard");

                // 前往 of "1 guild campaign": the adventure map on the guild's campaign
                UICamera.Notify(TaskRow(game, "9054").Find("GoToButton").gameObject, "OnClick", null);
                // The guild campaign row opens the same AdventureBoard on its GuildRight part,
                // with chapter type Team and the guild's section name as its title.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/AdventureBoard/GuildRight")));
                Assert.Equal(CampaignType.Team, UIInfo.ShowChapterType);
                Assert.Equal("公会副本 巨魔巢穴", game.Text("UI/Menu/AdventureBoard/Right/SectionName"));
            }
        }
    }
}
