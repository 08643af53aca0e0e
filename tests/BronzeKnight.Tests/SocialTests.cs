/*
 * Most of the social tests: world chat, friends, mail, guilds, rankings, the social and invite
 * dialogs, notices and gift packages, each driving one fresh Game from login through the UI. Setup
 * edits the in-process server's JSON state under State.Sync before EnterGame; the test presses
 * buttons by NGUI messages and waits with RunUntil; the checks read the client's widgets and
 * caches and then the server state, again under the lock. Shown, Rows and Press are the primitives
 * the other partial files build on, and FillSeededGuild, EnterSeededGuild and LastGuildLog give
 * the guild tests a known guild and a readable event log. Seeded players used: 10001 is the test
 * player, 10002 its one friend, 10003 a pending requester and 10004 a member of the seeded guild.
 */
using System.Linq;
using System.Text.Json.Nodes;
using BronzeKnight.Host;
using GameClient;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class SocialTests
    {
        /// <summary>
        /// Path of the chat board; unlike the prefix constants it has no trailing slash, so callers
        /// add "/" before the page name.
        /// </summary>
        private const string ChatBoard = "UI/Menu/ChatBoard";

        [Fact]
        public void World_chat_send_shows_the_message()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Launcher.Press(ChatTicker);
                // The WorldChat component is found by type once it exists, as the board opens on
                // its world page.
                Assert.True(game.RunUntil(() => Object.FindObjectOfType<WorldChat>() != null));
                var chat = Object.FindObjectOfType<WorldChat>();

                Launcher.Type(ChatBoard + "/WorldChat/Input", "大家好");
                Launcher.Press(ChatBoard + "/WorldChat/Send");

                // The input clearing is the sign the send finished; the newest message is the last
                // row of the table.
                Assert.True(game.RunUntil(() => chat.inputChat.value == string.Empty));
                var rows = chat.table.GetComponentsInChildren<ChatItem>();
                Assert.Equal("大家好", rows.Last().labMsg.text);
                Assert.Contains("测试玩家", rows.Last().labName.text);
                lock (game.Server.State.Sync)
                    Assert.Equal("大家好", (string)game.Server.State.Root["PublicChat"].AsArray().Last()["Msg"]);
            }
        }

        [Fact]
        public void A_pushed_world_message_shows_in_the_chat_ticker()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                // The ticker is found before the push so its labels can be polled as the message
                // arrives.
                var ticker = Object.FindObjectOfType<ChatButtonBoard>();
                JsonObject player;
                lock (game.Server.State.Sync)
                    player = game.Server.State.Players["10002"]["Player"].DeepClone().AsObject();

                // Push sends Chat.OnPublicMsg to player 10001 with one message in an array; the
                // ticker text is built from the sender's record and its Msg.
                game.Server.Push(10001, "Chat.OnPublicMsg", new JsonArray(new JsonObject
                {
                    ["Player"] = player, ["Msg"] = "有人组队吗", ["Time"] = GameServer.ServerState.Now
                }));

                Assert.True(game.RunUntil(() => ticker.labText[0].text.EndsWith("有人组队吗")));
                Assert.Contains("骑士甲", ticker.labText[0].text);
                // Only the first ticker line is filled; the second stays empty.
                Assert.Equal(string.Empty, ticker.labText[1].text);
            }
        }
        /// <summary>
        /// Label of the floating tip the client shows for results and errors; tests compare
        /// game.Text(Tip) with the expected text, mostly inside a wait.
        /// </summary>
        private const string Tip = "UI/Load/TextTip/Text";

        /// <summary>
        /// Components of type T under list, from GetComponentsInChildren, which by default skips
        /// inactive objects and includes list itself if it has a T; counts therefore count visible
        /// rows, and a count reaching 0 means the rows were hidden or removed.
        /// </summary>
        private static T[] Rows<T>(Component list) where T : Component
        {
            return list.GetComponentsInChildren<T>();
        }

        [Fact]
        public void Friend_list_collects_and_sends_stamina()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                var window = OpenFriends(game);
                var row = Rows<FriendListItem>(window.friendList)[0];
                // One seeded friend against a cap of 20; the row shows 2 stamina waiting from
                // 10002.
                Assert.Equal("好友数量：1/20", window.labCount.text);
                Assert.Equal("骑士甲", row.icon.labName.text);
                Assert.Equal("x2", row.labStaminaCount.text);

                Launcher.Press(Friends + "MyFriend/AllGet");
                // AllGet collects the 2 waiting points, after which the row's count reads x0.
                Assert.True(game.RunUntil(() => game.Text(Tip) == "成功领取2点体力"));
                Assert.Equal("x0", row.labStaminaCount.text);
                // AllSend sends to every friend not yet sent to today, here only 10002; a second
                // AllSend finds no one left.
                Launcher.Press(Friends + "MyFriend/AllSend");
                Assert.True(game.RunUntil(() => game.Text(Tip) == "体力赠送成功"));
                Launcher.Press(Friends + "MyFriend/AllSend");
                Assert.True(game.RunUntil(() => game.Text(Tip) == "没有可赠送体力"));
                // Pressing the icon of a friend already sent to today gives the already-sent tip.
                Press(row.sprIcon);
                Assert.True(game.RunUntil(() => game.Text(Tip) == "今日体力已经送过啦"));
                lock (game.Server.State.Sync)
                {
                    var players = game.Server.State.Players;
                    // Collected stamina leaves ReceivedSta at 0 in 10001's entry, the player's
                    // stamina reads 64 on server and client, and the sent stamina shows as 2 in
                    // 10002's entry for 10001.
                    Assert.Equal(0, (int)players["10001"]["Friends"]["10002"]["ReceivedSta"]);
                    Assert.Equal(64, (int)players["10001"]["Stamina"]["Value"]);
                    Assert.Equal(64, Client.Me.Stamina.NowValue);
                    Assert.Equal(2, (int)players["10002"]["Friends"]["10001"]["ReceivedSta"]);
                }
            }
        }

        [Fact]
        public void Accepting_a_friend_request_adds_the_friend()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                var requests = OpenRequests(game);
                // While the request tab is open the my-friend and find pages are hidden.
                Assert.False(Launcher.IsShown(Friends + "MyFriend"));
                Assert.False(Launcher.IsShown(Friends + "Find"));
                // The single request row names the requester, 10003, by its nickname.
                Assert.Equal("骑士乙", Rows<FriendRequestListItem>(requests.friendList)[0].icon.labName.text);

                Launcher.Press(Friends + "Request/AllAgree");

                // Row 0 is read again on each poll; its agree button turning disabled marks the
                // server's answer.
                Assert.True(game.RunUntil(() => !Rows<FriendRequestListItem>(requests.friendList)[0].butAgree.IsEnable));
                Assert.Empty(Client.Friend.RequestList);
                Launcher.Press(Friends + "Tabs/My");
                Assert.False(Launcher.IsShown(Friends + "Request"));
                var friends = Shown<MyFriendWindow>(game);
                // Two friend rows: the seeded 10002 and the newly accepted 10003.
                Assert.True(game.RunUntil(() => Rows<FriendListItem>(friends.friendList).Length == 2));
                Assert.Equal("好友数量：2/20", friends.labCount.text);
                lock (game.Server.State.Sync)
                {
                    var players = game.Server.State.Players;
                    Assert.NotNull(players["10001"]["Friends"]["10003"]);
                    // Accepting links both sides and clears the request.
                    Assert.NotNull(players["10003"]["Friends"]["10001"]);
                    Assert.Empty(players["10001"]["FriendRequests"].AsObject());
                }
            }
        }

        [Fact]
        public void Finding_a_player_and_sending_a_friend_request()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                OpenFriends(game);
                Launcher.Press(Friends + "Tabs/Find");
                var find = Shown<FindFriendWindow>(game);
                // Before any search the find page lists two suggested players and shows the
                // player's own ID.
                Assert.True(game.RunUntil(() => Rows<FriendFindListItem>(find.playerList).Length == 2));
                Assert.Equal("10001", find.labMyId.text);

                // A search on one character matches only 10004, whose row is then used to send a
                // request.
                Launcher.Type(Friends + "Find/Input", "丙");
                Launcher.Press(Friends + "Find/Search");
                Assert.True(game.RunUntil(() => Rows<FriendFindListItem>(find.playerList).Length == 1));
                var row = Rows<FriendFindListItem>(find.playerList)[0];
                Assert.Equal("骑士丙", row.icon.labName.text);
                Press(row.butRequest);

                Assert.True(game.RunUntil(() => game.Text(Tip) == "申请发送成功"));
                lock (game.Server.State.Sync)
                    Assert.NotNull(game.Server.State.Players["10004"]["FriendRequests"]["10001"]);
            }
        }
        [Fact]
        public void Mail_read_and_collect_the_attachment()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Game.Tap("Mail");
                // Two seeded mails; the list's static instance is null until the dialog exists,
                // hence the null check inside the wait.
                Assert.True(game.RunUntil(() => MailListDialog.instance != null
                    && Rows<MailListItem>(MailListDialog.instance.scrollContent).Length == 2));
                // Row 0 is the server-reward mail from the system, still unread.
                var row = Rows<MailListItem>(MailListDialog.instance.scrollContent)[0];
                Assert.Equal("开服奖励", row.labMailName.text);
                Assert.Equal("发件人：系统", row.labAuthor.text);
                Assert.True(row.goUnReadTag.activeSelf);

                // The same click message Press sends, aimed at the row's GameObject.
                UICamera.Notify(row.gameObject, "OnClick", null);
                // The mail dialog's instance may exist while hidden, so the wait also needs it
                // active in the hierarchy.
                Assert.True(game.RunUntil(() => MailDialog.instance != null && MailDialog.instance.gameObject.activeInHierarchy));
                var mail = MailDialog.instance;
                Assert.Equal("开服奖励", mail.labTitle.text);
                Assert.Equal("欢迎来到青铜骑士，这是您的开服奖励。", mail.labBody.text);
                Assert.Equal("领取", mail.labButtonText.text);
                // The attachment icons' amounts in order, with their [b] bold tag kept.
                Assert.Equal(new[] { "[b]100", "[b]5000" }, mail.posItem.GetComponentsInChildren<CommonItemIcon>().Select(i => i.labAmount.text));

                UICamera.Notify(mail.GetComponentInChildren<MailButton>().gameObject, "OnClick", null);

                // Collecting shows the get-item dialog with its success title.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("成功领取", UIInfo.GetItemDialogTitle);
                // The row read before opening now shows its read tag.
                Assert.True(row.goReadTag.activeSelf);
                // Gems go from 500, the amount at login, to 600 with the 100 attachment; the
                // server keeps gems as Bag "2".
                Assert.Equal(600, (int)Client.Me.Gem.Amount);
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    Assert.Equal(600, (int)player["Bag"]["2"]);
                    // The server's first mail is marked read.
                    Assert.True((bool)player["Mail"][0]["IsRead"]);
                }
            }
        }
        /// <summary>
        /// Sends OnClick to the component's GameObject through UICamera.Notify, the message NGUI
        /// gives a clicked widget, with no pointer position or hit test involved.
        /// </summary>
        private static void Press(Component c)
        {
            UICamera.Notify(c.gameObject, "OnClick", null);
        }

        /// <summary>
        /// Polls until an object of type T exists and is active in the hierarchy, then returns it;
        /// found is assigned inside the predicate, so the returned value is the one that passed. On
        /// timeout the assert fails with T's name. FindObjectOfType returns a single active
        /// instance, so with several of one type only one is seen.
        /// </summary>
        private static T Shown<T>(Game game) where T : Component
        {
            T found = null;
            Assert.True(game.RunUntil(() => (found = Object.FindObjectOfType<T>()) != null && found.gameObject.activeInHierarchy), typeof(T).Name);
            return found;
        }

        [Fact]
        public void Guild_list_apply_and_join_an_open_guild()
        {
            using (var game = new Game())
            {
                // 23 extra members plus the guild's two seeded ones make 25, the level 1 limit, so
                // joining is refused until the level is raised.
                FillSeededGuild(game, 23);
                game.EnterGame();
                Game.Tap("Guild");
                var enter = Shown<GuildEnterBoard>(game);
                // Two guild rows: 1001, which can be joined outright, and 1002, which takes
                // applications.
                Assert.True(game.RunUntil(() => Rows<GuildInfoListItem>(enter.scrollContent).Length == 2));
                var rows = Rows<GuildInfoListItem>(enter.scrollContent);
                // Row 0, the full guild, shows 25 of 25 members.
                Assert.Equal("铁血军团", rows[0].labName.text);
                Assert.Equal("（人数：25/25）", rows[0].labAmount.text);
                Assert.Equal("立即加入", rows[0].joinButton.labInfo.text);
                Assert.Equal("申请加入", rows[1].joinButton.labInfo.text);

                Press(rows[1].joinButton);
                // Applying to 1002 files a request and turns its button to the applied state;
                // joining 1001 is then refused as full.
                Assert.True(game.RunUntil(() => game.Text(Tip) == "已申请加入公会“星辰”"));
                Assert.Equal("已申请", rows[1].joinButton.labInfo.text);
                Press(rows[0].joinButton);
                Assert.True(game.RunUntil(() => game.Text(Tip) == "公会人数已满"));
                // at level 2 (MemberLimit 30) it takes me: every row of its members, most of equal duty and level, shows
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Guilds"]["1001"]["Level"] = 2;
                GuildBoard board = null;
                // HeroTests.Logged runs the action and returns the exception log entries raised
                // during it; joining and building the 26 member rows must log none.
                Assert.Empty(HeroTests.Logged(LogType.Exception, () =>
                {
                    Press(rows[0].joinButton);
                    board = Shown<GuildBoard>(game);
                    // This wait is not asserted: the row count is checked after Logged returns, so
                    // a shortfall shows as a count mismatch outside the capture.
                    game.RunUntil(() => Rows<GuildMemberItem>(board.scrollContent).Length == 26, 2);
                }));
                Assert.Equal("成功加入公会“铁血军团”", game.Text(Tip));
                Assert.Equal("铁血军团", board.labName.text);
                // 26 is 25 plus the player, against level 2's limit of 30.
                Assert.Equal("26/30", board.labAmount.text);
                Assert.Equal("每天记得捐献！", board.labNotice.text);
                Assert.Equal(26, Rows<GuildMemberItem>(board.scrollContent).Length);
                // The first member row is the master, with the duty text as the client prints it.
                Assert.Equal("会 长", Rows<GuildMemberItem>(board.scrollContent)[0].labDuty.text);
                lock (game.Server.State.Sync)
                {
                    var guilds = game.Server.State.Root["Guilds"];
                    // The player joins as duty 1, Member, and the application to 1002 is still on
                    // record.
                    Assert.Equal(1, (int)guilds["1001"]["Members"]["10001"]);
                    Assert.NotNull(guilds["1002"]["Requests"]["10001"]);
                }
            }
        }

        [Fact]
        public void Guild_search_by_name_and_not_found()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Game.Tap("Guild");
                var search = Shown<GuildSearchBoard>(game);

                Launcher.Type(Enter + "Search/Input", "星辰");
                Launcher.Press(Enter + "Search/Button");
                Assert.True(game.RunUntil(() => Rows<GuildInfoListItem>(search.scrollContent).Length == 1));
                Assert.Equal("星辰", Rows<GuildInfoListItem>(search.scrollContent)[0].labName.text);

                // No guild matches this term, so the not-found tip shows.
                Launcher.Type(Enter + "Search/Input", "9999");
                Launcher.Press(Enter + "Search/Button");
                Assert.True(game.RunUntil(() => game.Text(Tip) == "未找到指定公会"));
            }
        }

        [Fact]
        public void Creating_a_guild_makes_me_its_master()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Player"]["Level"] = 10;
                game.EnterGame();
                Game.Tap("Guild");
                var create = Shown<GuildCreateBoard>(game);
                // Creation costs 200 gems, which the gem total below reflects: 500 at login, 300
                // after.
                Assert.Equal("200", create.labCost.text);

                // The name is typed with a space; the created guild's name comes back with the
                // space removed.
                Launcher.Type(Enter + "Create/Name", "青铜 之光");
                Launcher.Type(Enter + "Create/Notice", "欢迎加入");
                Launcher.Press(Enter + "Create/Icon");
                var icons = Shown<HeadIconDialog>(game);
                HeadIconItem goldBar = null;
                // Polls for the gold-bar icon row, which may load after the dialog shows, and
                // keeps it through the assignment in the predicate.
                Assert.True(game.RunUntil(() => (goldBar = Rows<HeadIconItem>(icons.scrollContent).FirstOrDefault(i => i.sprIcon.spriteName == "Item_GoldBar")) != null));
                Press(goldBar);
                Assert.Equal("Item_GoldBar", create.sprIcon.spriteName);
                Launcher.Press(Enter + "Create/Button");
                // Create asks for confirmation first; the guild is only made once Confirm presses
                // OK.
                Assert.Equal(DialogType.Notice, MainNGUIController.Instance.CurrentDialogType);
                Confirm(game);

                var board = Shown<GuildBoard>(game);
                Assert.Equal("公会创建成功", game.Text(Tip));
                Assert.Equal("青铜之光", board.labName.text);
                // 1 of 25: a new guild starts at level 1 with only its creator.
                Assert.Equal("1/25", board.labAmount.text);
                // The creator is Master, stored on the server as 4; the chosen gold-bar icon is
                // stored as IconID 12.
                Assert.Equal(GuildDuty.Master, Client.Me.Guild.MyDuty);
                Assert.Equal(300, (int)Client.Me.Gem.Amount);
                lock (game.Server.State.Sync)
                {
                    // The new guild is looked up by the ID the client received, since it is added
                    // beside the seeded keys.
                    var guild = game.Server.State.Root["Guilds"][Client.Me.Guild.ID];
                    Assert.Equal("青铜之光", (string)guild["Name"]);
                    Assert.Equal(12, (int)guild["IconID"]);
                    Assert.Equal(4, (int)guild["Members"]["10001"]);
                    Assert.Equal(300, (int)game.Server.State.Players["10001"]["Bag"]["2"]);
                }
                Assert.Equal("测试玩家 创建了公会。", LastGuildLog(game));
            }
        }

        [Fact]
        public void Creating_a_guild_below_the_required_level_shows_the_tip()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Game.Tap("Guild");
                var create = Shown<GuildCreateBoard>(game);
                // The seeded player is below level 10, as the board's hint and the refusal show.
                Assert.Equal("（创建公会需要团队等级达到10级）", create.labDescribe.text);

                Launcher.Type(Enter + "Create/Name", "青铜之光");
                Launcher.Press(Enter + "Create/Button");

                Assert.True(game.RunUntil(() => game.Text(Tip) == "团队等级不足"));
                // No guild is created: the client keeps a null guild.
                Assert.Null(Client.Me.Guild);
                lock (game.Server.State.Sync)
                    Assert.Equal(2, game.Server.State.Root["Guilds"].AsObject().Count);
            }
        }

        [Fact]
        public void Leaving_the_guild_goes_back_to_the_main_menu()
        {
            using (var game = new Game())
            {
                var board = EnterSeededGuild(game, GuildDuty.Member);
                Assert.Equal("铁血军团", board.labName.text);

                Press(board.GetComponentInChildren<GuildManageButton>());
                var manage = Shown<GuildManageDialog>(game);
                // A member's manage dialog has no disband button.
                Assert.False(manage.goDisbandButton.activeSelf);
                Press(manage.goExitButton.transform);
                Assert.Equal("是否确认退出公会？", UIInfo.NoticeText);
                Confirm(game);

                Assert.True(game.RunUntil(() => game.Text(Tip) == "退出公会成功"));
                // After leaving, the client drops back to the main menu and its guild cache
                // becomes null.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Main));
                Assert.Null(Client.Me.Guild);
                lock (game.Server.State.Sync)
                    Assert.Null(game.Server.State.Root["Guilds"]["1001"]["Members"]["10001"]);
                // back in the open guild, its log tells the leaving before the joining
                Game.Tap("Guild");
                var enter = Shown<GuildEnterBoard>(game);
                // Both guilds are listed again once the player has no guild.
                Assert.True(game.RunUntil(() => Rows<GuildInfoListItem>(enter.scrollContent).Length == 2));
                // 1001 can be joined outright, so the join button puts the player back on the
                // guild board; index 1 skips that join event to reach the leave.
                Press(Rows<GuildInfoListItem>(enter.scrollContent)[0].joinButton);
                Assert.Equal("测试玩家 离开了公会，太遗憾了！", LastGuildLog(game, 1));
            }
        }
        /// <summary>
        /// Makes the seeded guild "铁血军团" level 1 (GuildLevel MemberLimit 25) and gives it that many more members, of Lv12
        /// and Lv13 (IDs from 10010).
        /// </summary>
        private static void FillSeededGuild(Game game, int more)
        {
            lock (game.Server.State.Sync)
            {
                // Level 1 is set whatever the seed holds, so the member limit is 25.
                game.Server.State.Root["Guilds"]["1001"]["Level"] = 1;
                for (int id = 10010; id < 10010 + more; id++)
                {
                    // Levels alternate by parity: 10010 gets 12, 10011 gets 13; with more = 23 the
                    // IDs run 10010 to 10032.
                    game.Server.State.Player(id)["Player"]["Level"] = 12 + id % 2;
                    game.Server.State.Root["Guilds"]["1001"]["Members"][id.ToString()] = (int)GuildDuty.Member;
                }
            }
        }
        /// <summary>Makes the player a member of the seeded guild "铁血军团", then opens the guild by its building.</summary>
        private static GuildBoard EnterSeededGuild(Game game, GuildDuty duty)
        {
            lock (game.Server.State.Sync)
            {
                // Membership is written on both sides, the guild's Members map with the given duty
                // and the player's Player.Guild record, before EnterGame so the client logs in
                // already in the guild.
                game.Server.State.Root["Guilds"]["1001"]["Members"]["10001"] = (int)duty;
                game.Server.State.Players["10001"]["Player"]["Guild"] = new JsonObject { ["ID"] = "1001", ["Name"] = "铁血军团" };
            }
            game.EnterGame();
            Game.Tap("Guild");
            // The guild building then opens the guild board rather than the join board.
            return Shown<GuildBoard>(game);
        }

        /// <summary>
        /// The guild's last event (or the one that many before it) as the player reads it (no colours): the dialogs open
        /// over the guild board closed, its log button pressed, the newest rows of the log.
        /// </summary>
        private static string LastGuildLog(Game game, int before = 0)
        {
            // Closes each open dialog in turn: Game.Back is given the name of the first dialog
            // item registered for the open type, and the loop waits for the type to change before
            // looking again, until none is open.
            for (DialogType open; (open = MainNGUIController.Instance.CurrentDialogType) != DialogType.None; )
            {
                Game.Back(DialogRootController.instance.Dialogs.First(d => d.type == open).dialogItems[0].ToString());
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType != open), open + " closed");
            }
            // Presses the log button on the guild board, then waits for the log dialog.
            Press(Shown<GuildBoard>(game).GetComponentInChildren<ShowGuildLogButton>());
            var dialog = Shown<GuildLogDialog>(game);
            GuildLogItem[] rows = null;
            // Only rows whose goTip object is active count as events; they run newest first, so
            // before counts back from the latest, and the wait needs more than before of them.
            Assert.True(game.RunUntil(() => (rows = Rows<GuildLogItem>(dialog.content).Where(r => r.goTip.activeSelf).ToArray()).Length > before));
            // Strips every bracketed tag: "[b][c][00680F]测试玩家[-][/c][/b] 创建了公会。" becomes "测试玩家
            // 创建了公会。".
            return System.Text.RegularExpressions.Regex.Replace(rows[before].labLog.text, @"\[[^\]]*\]", "");
        }

        [Fact]
        public void Guild_elder_edits_the_notice()
        {
            using (var game = new Game())
            {
                var board = EnterSeededGuild(game, GuildDuty.Elder);
                Press(board.GetComponentInChildren<GuildManageButton>());
                Press(Shown<GuildManageDialog>(game).GetComponentInChildren<GuildChangeNoticeButton>());
                var dialog = Shown<GuildModifyAnnDialog>(game);
                // The editor opens on the seeded notice.
                Assert.Equal("每天记得捐献！", dialog.inputNotice.value);

                // The value is set directly on the UIInput, with spaces that the saved notice
                // loses.
                dialog.inputNotice.value = "周末 一起 打Boss";
                Press(dialog.GetComponentInChildren<GuildNoticeSaveButton>());

                Assert.True(game.RunUntil(() => game.Text(Tip) == "公告修改成功"));
                // Saving returns to the manage dialog.
                Assert.Equal(DialogType.GuildManage, MainNGUIController.Instance.CurrentDialogType);
                // The client's guild cache holds the notice with its spaces removed, as the server
                // stores it.
                Assert.Equal("周末一起打Boss", Client.Me.Guild.Notice);
                lock (game.Server.State.Sync)
                    Assert.Equal("周末一起打Boss", (string)game.Server.State.Root["Guilds"]["1001"]["Notice"]);
                Assert.Equal("测试玩家 更改了公告。", LastGuildLog(game));
            }
        }

        [Fact]
        public void A_guild_member_may_not_edit_the_notice()
        {
            using (var game = new Game())
            {
                var board = EnterSeededGuild(game, GuildDuty.Member);
                Press(board.GetComponentInChildren<GuildManageButton>());
                Press(Shown<GuildManageDialog>(game).GetComponentInChildren<GuildChangeNoticeButton>());

                // A member's press on the change-notice button gives the higher-permission tip and
                // leaves the manage dialog open.
                Assert.True(game.RunUntil(() => game.Text(Tip) == "此操作需要更高权限"));
                Assert.Equal(DialogType.GuildManage, MainNGUIController.Instance.CurrentDialogType);
            }
        }

        [Fact]
        public void Guild_donation_gives_guild_coins_and_prestige()
        {
            using (var game = new Game())
            {
                // 10 short of level 2's exp (GuildLevel 4000), gold for two donations
                lock (game.Server.State.Sync)
                {
                    // 3990 is 10 short of 4000, and Bag "1", the gold, holds 20000 for two
                    // donations of 10000.
                    game.Server.State.Root["Guilds"]["1001"]["Exp"] = 3990;
                    game.Server.State.Players["10001"]["Bag"]["1"] = 20000;
                }
                var board = EnterSeededGuild(game, GuildDuty.Member);
                Press(board.transform.Find("Donate"));
                var dialog = Shown<GuildDonateDialog>(game);
                // 0 of 3 donations used today; the guild reads as level 2, and the first tier
                // costs 10000 gold for 20 of its reward.
                Assert.Equal("0/3", dialog.labTime.text);
                Assert.Equal("2级公会", dialog.labLevel.text);
                Assert.Equal("10000", dialog.DonateInfos[0].Cost.text);
                Assert.Equal("20", dialog.DonateInfos[0].Items[0].Num.text);

                Press(dialog.transform.Find("Donate1/Donate"));

                // A donation shows the get-item dialog with its reward title.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("恭喜获得", UIInfo.GetItemDialogTitle);
                Assert.Equal("1/3", dialog.labTime.text);
                // After one donation: gold 20000 - 10000 = 10000, guild exp 3990 + 20 = 4010.
                Assert.Equal(10000, (int)Client.Me.Gold.Amount);
                Assert.Equal(4010, (int)Client.Me.Guild.Level.Exp);
                // the guild has reached level 3 (its exp on to 9000), and donates by level 3's row
                Assert.Equal("3级公会", dialog.labLevel.text);
                // 4010 past the 4000 threshold shows as 10 of the 5000 (9000 - 4000) needed for
                // the next level.
                Assert.Equal("10/5000", dialog.labExp.text);
                Assert.Equal("3级公会", board.labLevel.text);
                // The tier's reward is now read from level 3's row: 30 instead of 20.
                Assert.Equal("30", dialog.DonateInfos[0].Items[0].Num.text);
                // The get-item dialog is closed before the next donation, as after each reward.
                Press(GetItemDialog.instance.transform.Find("OKButton"));

                Press(dialog.transform.Find("Donate1/Donate"));
                Assert.True(game.RunUntil(() => dialog.labTime.text == "2/3"));
                // The second donation adds 30: exp 4010 + 30 = 4040, and Bag "6" on the server
                // holds 20 + 30 = 50.
                Assert.Equal(4040, (int)Client.Me.Guild.Level.Exp);
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(50, (int)game.Server.State.Players["10001"]["Bag"]["6"]);
                    Assert.Equal(4040, (int)game.Server.State.Root["Guilds"]["1001"]["Exp"]);
                    Assert.Equal(3, (int)game.Server.State.Root["Guilds"]["1001"]["Level"]);
                }
                Press(GetItemDialog.instance.transform.Find("OKButton"));

                Press(dialog.transform.Find("Donate1/Donate"));
                // Gold is now 20000 - 2 × 10000 = 0, below the 10000 cost, so the third attempt is
                // refused.
                Assert.True(game.RunUntil(() => game.Text(Tip) == "金币数量不足"));
                // the level-up stands in the guild's log, behind the second donation
                Assert.Equal("太好了！我们的公会等级已经提升到 3 级！", LastGuildLog(game, 1));
            }
        }
        [Fact]
        public void Rankings_of_team_levels_and_guilds()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Game.Tap("Rank");
                var board = Shown<RankingBoard>(game);
                Press(board.transform.Find("Tabs/Level"));
                // Four players on the level board, highest level first: 10004 at 15 on top and the
                // test player last, matching its own rank of 4.
                Assert.True(game.RunUntil(() => Rows<PlayerRankingItem>(board.scrollContent).Length == 4));
                var players = Rows<PlayerRankingItem>(board.scrollContent);
                Assert.Equal("团队等级排行榜", board.labTitle.text);
                Assert.Equal("骑士丙", players[0].playerIcon.labName.text);
                Assert.Equal("团队等级：15", players[0].labScore.text);
                Assert.Equal("测试玩家", players[3].playerIcon.labName.text);
                Assert.Equal("4", board.labRankingText.text);

                // The guild tab is found by its RankingType component whose type is Guild.
                Press(board.GetComponentsInChildren<RankingType>().First(t => t.type == UIRankingType.Guild));

                Assert.True(game.RunUntil(() => Rows<GuildRankingItem>(board.scrollContent).Length == 2));
                var guilds = Rows<GuildRankingItem>(board.scrollContent);
                Assert.Equal("公会排行榜", board.labTitle.text);
                // Without a guild the player's own guild rank shows the no-guild text.
                Assert.Equal("暂未加入公会", board.labRanking.text);
                Assert.Equal("铁血军团", guilds[0].labName.text);
                // Row 1 is the second guild, shown by its ID.
                Assert.Equal("公会ID：1002", guilds[1].labID.text);
            }
        }
        [Fact]
        public void Liking_the_fan_page_sends_the_reward_by_mail()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Launcher.Press(Icons + "Social");
                var dialog = Shown<SocialDialog>(game);
                Assert.Equal("点赞", dialog.labButtonText.text);
                // The like entry's red point is lit until the like is made.
                Assert.True(dialog.redLike.goRedPoint.activeSelf);

                Press(dialog.transform.Find("PraiseShare/Button"));

                // The reward is not given directly: the tip announces a new mail.
                Assert.True(game.RunUntil(() => game.Text(Tip) == "收到新的邮件，请注意查收"));
                // The client records the like and clears the red point, and the server stores
                // IsLike under Social.
                Assert.True(Client.Social.LikeInfo.IsLike);
                Assert.False(dialog.redLike.goRedPoint.activeSelf);
                lock (game.Server.State.Sync)
                    Assert.True((bool)game.Server.State.Players["10001"]["Social"]["IsLike"]);
                // the dialog closed, then the main menu's once-a-session popups one by one; the mail, opened, holds the
                // client's SocialReward rows: 1000 gold and 10 gems
                while (game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType != DialogType.None, 0.5f))
                    Game.Back(MainNGUIController.Instance.CurrentDialogType + "Dialog");
                Game.Tap("Mail");
                MailListItem mail = null;
                // The reward mail is found by its title, since other mails sit in the list too.
                Assert.True(game.RunUntil(() => MailListDialog.instance != null && (mail = Rows<MailListItem>(MailListDialog.instance.scrollContent)
                    .FirstOrDefault(r => r.labMailName.text == "点赞奖励")) != null));
                Press(mail);
                Assert.True(game.RunUntil(() => MailDialog.instance != null && MailDialog.instance.labTitle.text == "点赞奖励"));
                // The mail opened from the list carries 1000 and 10 as its attachment amounts.
                Assert.Equal(new[] { "[b]1000", "[b]10" }, MailDialog.instance.posItem.GetComponentsInChildren<CommonItemIcon>().Select(i => i.labAmount.text));
            }
        }
        [Fact]
        public void Using_a_friends_invite_code_rewards_both()
        {
            using (var game = new Game())
            {
                // the friend's fifth invite: the invite page's "邀请5人：钻石x200" comes too
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10002)["Social"] = new JsonObject { ["InviteCount"] = 4 };
                game.EnterGame();
                Launcher.Press(Icons + "Invite");
                var dialog = Shown<InviteCodeDialog>(game);
                // The player's own code is "BK" followed by its ID, and the friend's code is built
                // the same way.
                Assert.True(game.RunUntil(() => dialog.myCode.value == "BK10001"));

                // The friend's code is set on the UIInput directly rather than typed.
                dialog.inputCode.value = "BK10002";
                Press(dialog.transform.Find("Send"));

                Assert.True(game.RunUntil(() => game.Text(Tip) == "成功兑换邀请码"));
                lock (game.Server.State.Sync)
                {
                    var players = game.Server.State.Players;
                    // Redeeming marks 10001 invited and raises 10002's count from 4 to 5.
                    Assert.True((bool)players["10001"]["Invite"]["IsInvited"]);
                    Assert.Equal(5, (int)players["10002"]["Social"]["InviteCount"]);
                    // as the invite rules show: the invitee 金币x10000, the inviter 钻石x100
                    Assert.Equal("[[1,10000]]", players["10001"]["Mail"].AsArray().Last()["Attachment"].ToJsonString());
                    // The inviter's last two mails: the per-invite 100 gems, then the five-invite
                    // 200. Attachments are arrays of [item, amount] pairs, item 1 being gold and 2
                    // gems, as the Bag checks elsewhere use them.
                    var mails = players["10002"]["Mail"].AsArray().TakeLast(2).ToArray();
                    Assert.Equal("[[2,100]]", mails[0]["Attachment"].ToJsonString());
                    Assert.Equal("已成功邀请5人，获得以下奖励。", (string)mails[1]["Content"]);
                    Assert.Equal("[[2,200]]", mails[1]["Attachment"].ToJsonString());
                }
            }
        }
        [Fact]
        public void Sending_a_gift_to_a_friend()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                var dialog = OpenSendGift(game);
                // Item 15's row is picked by its icon's data ID.
                var potion = Rows<SendGiftItem>(dialog.scrollitem).First(i => i.itemIcon.data.ID == 15);
                // Until an item is picked the dialog shows its pick-an-item prompt.
                Assert.Equal("请选择物品", dialog.labItem.text);

                Press(potion);
                Assert.Equal("经验药水", dialog.labItem.text);
                Press(dialog.transform.Find("Plus"));
                // One press of Plus sets the count to 2 of the 5 owned; the text keeps its colour
                // tags.
                Assert.Equal("[c][6B8E23]2[-][/c]/5", dialog.Num.text);
                Press(dialog.transform.Find("Send"));

                // The send tip names the friend and the item.
                Assert.True(game.RunUntil(() => game.Text(Tip).Contains("赠送物品")));
                Assert.Contains("骑士甲", game.Text(Tip));
                Assert.Contains("经验药水", game.Text(Tip));
                lock (game.Server.State.Sync)
                {
                    var players = game.Server.State.Players;
                    // 5 - 2 = 3 left in Bag "15"; the gift lands in 10002's Friends entry for
                    // 10001, in slot "1", with ID 15 and Amount 2.
                    Assert.Equal(3, (int)players["10001"]["Bag"]["15"]);
                    var gift = players["10002"]["Friends"]["10001"]["Gift"]["1"];
                    Assert.Equal(15, (int)gift["Item"]["ID"]);
                    Assert.Equal(2, (int)gift["Item"]["Amount"]);
                }
            }
        }

        [Fact]
        public void A_gift_from_a_friend_shows_on_the_friend_list()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                var row = Rows<FriendListItem>(OpenFriends(game).friendList)[0];
                // No gift yet, so the row's get-gift button is hidden.
                Assert.False(row.sprGetGiftBut.gameObject.activeSelf);

                // Friend.OnReceiveGift carries the sender's ID, the slot number and the gift
                // record, as one array.
                game.Server.Push(10001, "Friend.OnReceiveGift", new JsonArray("10002", 1, new JsonObject
                {
                    ["Type"] = (int)FriendGiftType.Item, ["Time"] = GameServer.ServerState.Now,
                    ["Item"] = new JsonObject { ["ID"] = 12, ["Amount"] = 1 }
                }));

                // The same row updates when the push arrives, with no reopening of the list.
                Assert.True(game.RunUntil(() => row.sprGetGiftBut.gameObject.activeSelf));
                Assert.True(Client.Friend["10002"].HasGift);
                // The friend entry's gift flag and the friend menu's mark both turn on from the
                // push alone.
                Assert.True(Client.Friend.FriendMark.IsNotify);
            }
        }
        [Fact]
        public void Notice_carousel_shows_and_reads_the_notices()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    var activities = game.Server.State.Root["Activities"].AsArray();
                    // Two notices, 901 and 902, each with Index equal to its ID and all time
                    // fields 0.
                    for (int id = 901; id <= 902; id++)
                        activities.Add(new JsonObject
                        {
                            ["ID"] = id, ["Version"] = 1, ["Type"] = (int)ActivityType.Notice, ["Index"] = id, ["Title"] = "公告" + id, ["IconID"] = 1,
                            ["ShowTimeBegin"] = 0, ["ShowTimeEnd"] = 0, ["StartTime"] = 0, ["EndTime"] = 0,
                            ["PicURL"] = game.Server.Url + "/notice" + id + ".png", ["GotoBtnText"] = "前往"
                        });
                }
                game.EnterGame();

                Launcher.Press(Icons + "NoticeList");

                var dialog = Shown<NoticeListDialog>(game);
                // Only active items count, leaving out any inactive ones in the dialog.
                var items = dialog.GetComponentsInChildren<NoticeListItem>().Where(i => i.gameObject.activeSelf).ToArray();
                Assert.Equal(2, items.Length);
                Assert.True(dialog.goSelect.activeSelf);
                Assert.True(game.RunUntil(() => items[0].goContent.activeSelf));
                // The carousel shows one notice at a time, starting with 901, and marks each read
                // as it shows.
                Assert.False(items[1].goContent.activeSelf);
                Assert.True(Client.Activity[901].IsRead);
                // The carousel moves on by itself, so the wait is extended to 10 seconds for 902
                // to come up.
                Assert.True(game.RunUntil(() => items[1].goContent.activeSelf, 10));
                Assert.True(Client.Activity[902].IsRead);
            }
        }
        [Fact]
        public void Guild_elder_accepts_a_join_request()
        {
            using (var game = new Game())
            {
                // full with me at level 1 (refused, the confirm stays open), taken at level 2 by its OK again
                FillSeededGuild(game, 22);
                var row = OpenJoinRequest(game);
                Assert.Equal("骑士丁", row.icon.labName.text);

                // Agree asks for confirmation, naming the requester.
                Press(row.transform.Find("Buttons/Agree"));
                Assert.Equal("是否同意“骑士丁”的入会申请？", UIInfo.NoticeText);
                Confirm(game);
                Assert.True(game.RunUntil(() => game.Text(Tip) == "公会人数已满"));
                // Refused, the row keeps its buttons and the confirm notice stays open, so the
                // second Confirm presses the same notice after the level is raised to 2, limit 30.
                Assert.True(row.goButtons.activeSelf);
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Guilds"]["1001"]["Level"] = 2;
                Confirm(game);

                Assert.True(game.RunUntil(() => game.Text(Tip) == "已同意申请"));
                Assert.Equal("已同意请求", row.labButtonText.text);
                Assert.False(row.goButtons.activeSelf);
                // 26 = 25 + 10005; the request mark goes off with no requests left.
                Assert.Equal(26, (int)Client.Me.Guild.CurrentMembers);
                Assert.False(Client.Guild.NewRequestMark.IsNotify);
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(1, (int)game.Server.State.Root["Guilds"]["1001"]["Members"]["10005"]);
                    // Both sides are updated: 10005 is in Members as duty 1 and its Player.Guild
                    // points to 1001.
                    Assert.Equal("1001", (string)game.Server.State.Players["10005"]["Player"]["Guild"]["ID"]);
                }
                // The accept is logged with the elder's and the new member's names.
                Assert.Equal("测试玩家 同意了 骑士丁 的入会申请。", LastGuildLog(game));
            }
        }
        [Fact]
        public void Guild_master_promotes_a_member_to_elder()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Guilds"]["1001"]["Members"]["10002"] = (int)GuildDuty.Member;
                var board = EnterSeededGuild(game, GuildDuty.Master);
                Press(board.GetComponentInChildren<GuildMemberButton>());
                var dialog = Shown<GuildMemberManageDialog>(game);
                Assert.True(game.RunUntil(() => Rows<GuildMemberManageItem>(dialog.scrollContent).Length == 3));
                // The seeded guild is at level 2, so 3 members read as 3 of 30.
                Assert.Equal("3/30", dialog.labAmount.text);
                // The row for 10004 is found by its nickname.
                var row = Rows<GuildMemberManageItem>(dialog.scrollContent).First(r => r.icon.labName.text == "骑士丙");
                Press(row);
                var post = Shown<GuildChangePostDialog>(game);
                // For a Member the up button offers promotion to elder; for an Elder it offers the
                // handover, as the handover test checks.
                Assert.Equal("升为长老", post.labUpButton.text);

                Press(post.transform.Find("Up"));
                Assert.Equal("确认将玩家“骑士丙”升职为长老？", UIInfo.NoticeText);
                Confirm(game);

                Assert.True(game.RunUntil(() => game.Text(Tip) == "升级职位成功"));
                Assert.Equal("长老", post.labDuty.text);
                Assert.Equal(GuildDuty.Elder, Client.Me.Guild.GetMember("10004").Duty);
                // Elder is stored as 2 on the server.
                lock (game.Server.State.Sync)
                    Assert.Equal(2, (int)game.Server.State.Root["Guilds"]["1001"]["Members"]["10004"]);
                // The log names the promoted member, the master and the new duty.
                Assert.Equal("骑士丙 的职位被 测试玩家 调整为：长老。", LastGuildLog(game));
            }
        }
        [Fact]
        public void Collecting_a_gift_from_a_friend()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Friends"]["10002"]["Gift"]["1"] = new JsonObject
                    {
                        ["Type"] = (int)FriendGiftType.Item, ["Time"] = GameServer.ServerState.Now,
                        ["Item"] = new JsonObject { ["ID"] = 12, ["Amount"] = 2 }
                    };
                game.EnterGame();
                var dialog = OpenGifts(game);
                Assert.True(game.RunUntil(() => Rows<GetGiftItem>(dialog.scrollContent).Length == 1));
                var row = Rows<GetGiftItem>(dialog.scrollContent)[0];
                // The gift row names item 12 and shows its amount of 2.
                Assert.Equal("金条", row.labName.text);
                Assert.Equal("2", row.labNum.text);

                Press(row.transform.Find("Get"));

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("领取礼物", UIInfo.GetItemDialogTitle);
                Assert.False(Client.Friend["10002"].HasGift);
                lock (game.Server.State.Sync)
                {
                    // Collecting puts the 2 of item 12 into the bag and empties the Gift object.
                    Assert.Equal(2, (int)game.Server.State.Players["10001"]["Bag"]["12"]);
                    Assert.Empty(game.Server.State.Players["10001"]["Friends"]["10002"]["Gift"].AsObject());
                }
            }
        }
        /// <summary>
        /// Opens the gem shop from the top bar's gem plus button, switches to the package tab and
        /// waits for its three package rows.
        /// </summary>
        private static GiftPackageItem[] OpenGiftPackages(Game game)
        {
            Launcher.Press("UI/Menu/TopBoard/Gem/Add");
            Assert.True(game.RunUntil(() => DiamondDialog.instance != null && DiamondDialog.instance.gameObject.activeInHierarchy));
            Press(DiamondDialog.instance.transform.Find("Tabs/Package"));
            Assert.True(game.RunUntil(() => Rows<GiftPackageItem>(DiamondDialog.instance.giftShow.scrollContent).Length == 3));
            Assert.Equal("礼包", DiamondDialog.instance.labTitle.text);
            return Rows<GiftPackageItem>(DiamondDialog.instance.giftShow.scrollContent);
        }

        [Fact]
        public void Gift_package_list_and_buying_one_with_gems()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                var rows = OpenGiftPackages(game);
                Assert.Equal("新手礼包", rows[0].txtName.text);
                Assert.Equal("100", rows[0].txtPrice.text);
                // Package 1 costs 100 gems, bought 0 of 1 allowed, at half price; package 2 is
                // priced in money; package 3 has a daily limit.
                Assert.Equal("限购0/1", rows[0].txtTip.text);
                Assert.Equal("五折", rows[0].txtDiscount.text);
                Assert.Equal("30元", rows[1].txtBuy.text);
                Assert.True(rows[1].txtBuy.gameObject.activeSelf);
                Assert.Equal("每日限购", rows[2].txtLimitType.text);

                // Pressing a package row opens its buy dialog, listing its two contents.
                Press(rows[0].transform);
                var dialog = Shown<GiftBuyDialog>(game);
                Assert.True(game.RunUntil(() => Rows<GiftBuyItem>(dialog.scrollContent).Length == 2));
                Assert.Equal(new[] { "金币x10000", "体力药水x2" }, Rows<GiftBuyItem>(dialog.scrollContent).Select(i => i.labName.text));
                Press(dialog.transform.Find("BuyButton"));

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("新手礼包", UIInfo.GetItemDialogTitle);
                // Buying marks the row sold out with 1 of 1 bought; gems 500 - 100 = 400, and gold
                // reaches 20000 with the package's 10000.
                Assert.True(rows[0].goSoldOut.activeSelf);
                Assert.Equal("限购1/1", rows[0].txtTip.text);
                Assert.Equal(400, (int)Client.Me.Gem.Amount);
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    // GiftBuyTimes counts purchases per package ID.
                    Assert.Equal(1, (int)player["GiftBuyTimes"]["1"]);
                    Assert.Equal(400, (int)player["Bag"]["2"]);
                    Assert.Equal(20000, (int)player["Bag"]["1"]);
                }

                // a package for a VIP level the player lacks points to the VIP page
                Press(GetItemDialog.instance.transform.Find("OKButton"));
                // Closing the get-item dialog goes back to the gem shop, so the rows read before
                // are pressed again.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.Diamond));
                Press(rows[2].transform);
                // Package 3 needs a VIP level the test player lacks, so buying gives the VIP
                // notice instead.
                Assert.Equal(Client.GiftPackage[3].Name, Shown<GiftBuyDialog>(game).txtName.text);
                Press(Shown<GiftBuyDialog>(game).transform.Find("BuyButton"));
                Assert.Equal("该礼包VIP3尊享，VIP特权等级不足！", UIInfo.NoticeText);
            }
        }

        [Fact]
        public void Gift_package_for_money_is_given_only_when_paid()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                var rows = OpenGiftPackages(game);
                // Package 2 is the one priced in money.
                Press(rows[1].transform);
                Press(Shown<GiftBuyDialog>(game).transform.Find("BuyButton"));
                // Without payment the buy fails, and the tip says so.
                Assert.True(game.RunUntil(() => game.Text(Tip) == "购买商城礼包失败"));
                // Runs the game for a second with no condition, letting any late answer arrive
                // before checking that nothing was given.
                game.RunUntil(() => false, 1);
                // After the wait the package is still not sold out and gems stay at 500.
                Assert.False(Client.GiftPackage[2].IsSoldOut);
                Assert.Equal(500, (int)Client.Me.Gem.Amount);

                // SetPaidForTests is static state on the SDK manager; it is reset in finally so a
                // failing assert cannot leave later tests paid.
                com.cyvezo.SDKManager.SetPaidForTests(true);
                try
                {
                    // The same buy dialog is still open, so its button is pressed again, now paid.
                    Press(Shown<GiftBuyDialog>(game).transform.Find("BuyButton"));
                    Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                }
                finally
                {
                    com.cyvezo.SDKManager.SetPaidForTests(false);
                }
                Assert.True(Client.GiftPackage[2].IsSoldOut);
                // Gems 500 + 300 = 800, and 20 of item 13 come with the paid package.
                Assert.Equal(800, (int)Client.Me.Gem.Amount);
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    Assert.Equal(1, (int)player["GiftBuyTimes"]["2"]);
                    Assert.Equal(20, (int)player["Bag"]["13"]);
                }
            }
        }
        [Fact]
        public void Guild_daily_salary_is_claimed_once_a_day()
        {
            using (var game = new Game())
            {
                var board = EnterSeededGuild(game, GuildDuty.Member);
                var reward = board.GetComponentInChildren<GuildRewardButton>();
                // The salary button's red point shows while today's salary is unclaimed.
                Assert.True(reward.redPoint.activeSelf);

                Press(reward);

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("成功领取", UIInfo.GetItemDialogTitle);
                Assert.False(reward.redPoint.activeSelf);
                // Gold reads 20000 and 100 of item 6 are added; the server records the claim as
                // GetGuildReward under Today, its per-day flag.
                Assert.Equal(20000, (int)Client.Me.Gold.Amount);
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    Assert.True((bool)player["Today"]["GetGuildReward"]);
                    Assert.Equal(100, (int)player["Bag"]["6"]);
                }
                Press(GetItemDialog.instance.transform.Find("OKButton"));
                Press(reward);
                // The tip is read without a wait, so the refusal shows within the press itself.
                Assert.Equal("今天的俸禄已经领过了哦", game.Text(Tip));
            }
        }

        [Fact]
        public void Guild_event_log_lists_the_events_by_day()
        {
            using (var game = new Game())
            {
                // Two old events two days back (2 × 86400 s), the kick 60 s after the creation.
                long now = GameServer.ServerState.Now;
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Guilds"]["1001"]["Logs"] = new JsonArray(
                        new JsonObject { ["Type"] = (int)GuildLogType.Create, ["Time"] = now - 2 * 86400, ["Executor"] = "骑士甲" },
                        new JsonObject { ["Type"] = (int)GuildLogType.KickoutMember, ["Time"] = now - 2 * 86400 + 60, ["Executor"] = "骑士甲", ["Player"] = "骑士乙" });
                // today the player joins the open guild, takes the salary and donates
                game.EnterGame();
                Game.Tap("Guild");
                var enter = Shown<GuildEnterBoard>(game);
                Assert.True(game.RunUntil(() => Rows<GuildInfoListItem>(enter.scrollContent).Length == 2));
                // The first guild can be joined outright, so the join button enters it directly.
                Press(Rows<GuildInfoListItem>(enter.scrollContent)[0].joinButton);
                var board = Shown<GuildBoard>(game);
                // Salary, then one donation, each closing its get-item dialog; the donate dialog
                // is closed before the log is opened.
                Press(board.GetComponentInChildren<GuildRewardButton>());
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Press(GetItemDialog.instance.transform.Find("OKButton"));
                Press(board.transform.Find("Donate"));
                var donate = Shown<GuildDonateDialog>(game);
                Press(donate.transform.Find("Donate1/Donate"));
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Press(GetItemDialog.instance.transform.Find("OKButton"));
                Press(donate.transform.Find("Close"));

                Press(board.GetComponentInChildren<ShowGuildLogButton>());

                var dialog = Shown<GuildLogDialog>(game);
                // Nine rows, newest first: today's date title and events, then the older day's
                // title and events.
                Assert.True(game.RunUntil(() => Rows<GuildLogItem>(dialog.content).Length == 9));
                var rows = Rows<GuildLogItem>(dialog.content);
                // Date titles use the local date in "M月d日" form.
                Assert.Equal(System.DateTime.Now.ToString("M月d日"), rows[0].labDate.text);
                Assert.True(rows[0].goTitle.activeSelf);
                // Raw rows keep their markup: each name is wrapped in bold and a colour tag.
                Assert.Equal("[b][c][00680F]测试玩家[-][/c][/b] 为公会贡献了 [b][c][00680F]20[-][/c][/b] 点声望。", rows[2].labLog.text);
                Assert.Equal("[b][c][00680F]测试玩家[-][/c][/b] 领取了公会俸禄。", rows[3].labLog.text);
                Assert.Equal("[b][c][00680F]测试玩家[-][/c][/b] 加入了本公会，成为了我们的小伙伴。", rows[4].labLog.text);
                Assert.Equal(System.DateTime.Now.AddDays(-2).ToString("M月d日"), rows[5].labDate.text);
                // Within the older day the kick comes above the creation, as the newer of the two.
                Assert.Equal("[b][c][00680F]骑士甲[-][/c][/b] 将 [b][c][00680F]骑士乙[-][/c][/b] 踢出了公会。", rows[7].labLog.text);
                Assert.Equal("[b][c][00680F]骑士甲[-][/c][/b] 创建了公会。", rows[8].labLog.text);
            }
        }

        [Fact]
        public void Guild_settings_change_the_icon_and_the_join_condition()
        {
            using (var game = new Game())
            {
                var board = EnterSeededGuild(game, GuildDuty.Elder);
                Press(board.GetComponentInChildren<GuildManageButton>());
                Press(Shown<GuildManageDialog>(game).GetComponentInChildren<GuildOptionButton>());
                var dialog = Shown<GuildOptionDialog>(game);
                // Seeded settings: anyone may join, from level 0.
                Assert.Equal("任何人", dialog.labJoinType.text);
                Assert.Equal("0", dialog.labJoinLevel.text);

                // One step right on the policy switches it to needing approval; five steps on the
                // level raise it from 0 to 5.
                Press(dialog.transform.Find("PolicyRight"));
                for (int i = 0; i < 5; i++)
                    Press(dialog.transform.Find("LevelRight"));
                // The icon is picked the same way as in guild creation.
                Press(dialog.transform.Find("Icon"));
                var icons = Shown<HeadIconDialog>(game);
                HeadIconItem goldBar = null;
                Assert.True(game.RunUntil(() => (goldBar = Rows<HeadIconItem>(icons.scrollContent).FirstOrDefault(i => i.sprIcon.spriteName == "Item_GoldBar")) != null));
                Press(goldBar);
                Assert.Equal("Item_GoldBar", dialog.sprIcon.spriteName);
                Assert.Equal("需要审核", dialog.labJoinType.text);
                Assert.Equal("5", dialog.labJoinLevel.text);
                Press(dialog.transform.Find("SaveButton"));

                Assert.True(game.RunUntil(() => game.Text(Tip) == "保存公会设置成功"));
                // The client's guild cache takes the new join policy.
                Assert.Equal(GuildJoinPolicy.NeedAccept, Client.Me.Guild.JoinPolicy);
                lock (game.Server.State.Sync)
                {
                    var guild = game.Server.State.Root["Guilds"]["1001"];
                    // The gold-bar icon is stored as IconID 12, as in guild creation.
                    Assert.Equal(12, (int)guild["IconID"]);
                    Assert.Equal((int)GuildJoinPolicy.NeedAccept, (int)guild["JoinPolicy"]);
                    Assert.Equal(5, (int)guild["RequireLevel"]);
                }
            }
        }
        /// <summary>
        /// From the guild board opens the member list, waits for its three rows and opens the post
        /// dialog of the member with that nickname.
        /// </summary>
        private static GuildChangePostDialog OpenMember(Game game, GuildBoard board, string name)
        {
            Press(board.GetComponentInChildren<GuildMemberButton>());
            var dialog = Shown<GuildMemberManageDialog>(game);
            Assert.True(game.RunUntil(() => Rows<GuildMemberManageItem>(dialog.scrollContent).Length == 3));
            Press(Rows<GuildMemberManageItem>(dialog.scrollContent).First(r => r.icon.labName.text == name));
            return Shown<GuildChangePostDialog>(game);
        }

        [Fact]
        public void Guild_master_kicks_a_member_out()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Guilds"]["1001"]["Members"]["10002"] = (int)GuildDuty.Member;
                // Enters as Master and opens 10004's post dialog by its nickname.
                var post = OpenMember(game, EnterSeededGuild(game, GuildDuty.Master), "骑士丙");

                Press(post.transform.Find("Kickout"));
                Assert.Equal("确认将玩家“骑士丙”请离公会？", UIInfo.NoticeText);
                Confirm(game);

                Assert.True(game.RunUntil(() => game.Text(Tip) == "请离玩家成功"));
                // The kicked member is gone from the client's guild and from the server's Members,
                // and its Player.Guild is cleared.
                Assert.Null(Client.Me.Guild.GetMember("10004"));
                lock (game.Server.State.Sync)
                {
                    Assert.Null(game.Server.State.Root["Guilds"]["1001"]["Members"]["10004"]);
                    Assert.Null(game.Server.State.Players["10004"]["Player"]["Guild"]);
                }
                Assert.Equal("测试玩家 将 骑士丙 踢出了公会。", LastGuildLog(game));
            }
        }

        [Fact]
        public void Guild_master_hands_the_guild_to_an_elder()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    game.Server.State.Root["Guilds"]["1001"]["Members"]["10002"] = (int)GuildDuty.Member;
                    // 10004 is an Elder here, which turns the up button into the handover.
                    game.Server.State.Root["Guilds"]["1001"]["Members"]["10004"] = (int)GuildDuty.Elder;
                }
                var post = OpenMember(game, EnterSeededGuild(game, GuildDuty.Master), "骑士丙");
                Assert.Equal("转让会长", post.labUpButton.text);

                Press(post.transform.Find("Up"));
                // The handover confirm names the new master.
                Assert.Equal("确认将公会转让给玩家“骑士丙”？", UIInfo.NoticeText);
                Confirm(game);

                Assert.True(game.RunUntil(() => game.Text(Tip) == "公会转让成功"));
                Assert.Equal(GuildDuty.Elder, Client.Me.Guild.MyDuty);
                Assert.Equal(GuildDuty.Master, Client.Me.Guild.GetMember("10004").Duty);
                lock (game.Server.State.Sync)
                {
                    var members = game.Server.State.Root["Guilds"]["1001"]["Members"];
                    // The handover swaps duties: 10004 becomes 4, Master, and the player 2, Elder.
                    Assert.Equal(4, (int)members["10004"]);
                    Assert.Equal(2, (int)members["10001"]);
                }
                Assert.Equal("测试玩家 将会长转交给了 骑士丙 。", LastGuildLog(game));
            }
        }

        [Fact]
        public void Guild_master_disbands_the_guild_once_alone()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Guilds"]["1001"]["Members"] = new JsonObject { ["10002"] = (int)GuildDuty.Member };
                var board = EnterSeededGuild(game, GuildDuty.Master);
                Press(board.GetComponentInChildren<GuildManageButton>());
                var manage = Shown<GuildManageDialog>(game);
                // A master sees the disband button.
                Assert.True(manage.goDisbandButton.activeSelf);
                Press(manage.goDisbandButton.transform);
                // The tip is read straight after the press, without a wait.
                Assert.Equal("公会还有其他成员，不能解散哦", game.Text(Tip));

                lock (game.Server.State.Sync)
                    game.Server.State.Root["Guilds"]["1001"]["Members"].AsObject().Remove("10002");
                bool updated = false;
                // After 10002 is removed on the server, the client's guild info is fetched again
                // and awaited, so the next press sees the player alone.
                Client.Guild.GetMyGuildInfo(state => updated = true);
                Assert.True(game.RunUntil(() => updated));
                Press(manage.goDisbandButton.transform);
                Assert.Equal("是否确认解散公会？", UIInfo.NoticeText);
                Confirm(game);

                Assert.True(game.RunUntil(() => game.Text(Tip) == "公会解散成功！"));
                // Disbanding also returns to the main menu and clears the client's guild.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Main));
                Assert.Null(Client.Me.Guild);
                lock (game.Server.State.Sync)
                    Assert.Null(game.Server.State.Root["Guilds"]["1001"]);
            }
        }
        [Fact]
        public void Profile_card_of_another_player_from_a_hero_review()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Judges"] = new JsonObject
                    {
                        ["1001"] = new JsonArray(new JsonObject
                        {
                            ["Player"] = new JsonObject
                            {
                                ["ID"] = "10002", ["AvatarID"] = 1, ["Nickname"] = "骑士甲", ["Level"] = 12,
                                ["Guild"] = new JsonObject { ["ID"] = "1001", ["Name"] = "铁血军团" }
                            },
                            ["Judgement"] = "好英雄", ["PraiseCount"] = 0, ["Timestamp"] = GameServer.ServerState.Now
                        })
                    };
                game.EnterGame();
                // The path runs from the hero list to hero 1001, its character board and its
                // review list.
                Launcher.Press("UI/Menu/BattleBottomBoard/Hero");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/HeroListBoard/Scroll/List/1001")));
                Launcher.Press("UI/Menu/HeroListBoard/Scroll/List/1001");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/CharacterBoard")));
                Launcher.Press("UI/Menu/CharacterBoard/Intro/JudgeButton");
                // The review row is found by type and its Nickname label is pressed.
                var review = Shown<UI.HeroJudgeItem>(game);

                Press(review.Nickname);

                var card = Shown<PlayerSimpleInfoDialog>(game);
                Assert.Equal("骑士甲", card.icon.labName.text);
                Assert.Equal("10002", card.labID.text);
                Assert.Equal("铁血军团", card.GuildName.text);
            }
        }
        [Fact]
        public void Guild_member_takes_over_from_a_master_gone_for_days()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10002"]["Today"]["LoginTime"] = GameServer.ServerState.Now - 3600;
                var board = EnterSeededGuild(game, GuildDuty.Member);
                Press(board.GetComponentInChildren<GuildManageButton>());
                var apply = Shown<GuildManageDialog>(game).transform.Find("ApplyMaster");
                // The button is found by path under the manage dialog and kept for the second
                // press.
                Press(apply);
                Assert.Equal("会长7天不登陆，才能申请会长哦", game.Text(Tip));

                lock (game.Server.State.Sync)
                    game.Server.State.Players["10002"]["Today"]["LoginTime"] = GameServer.ServerState.Now - 8 * 86400;
                bool updated = false;
                Client.Guild.GetMyGuildInfo(state => updated = true);
                Assert.True(game.RunUntil(() => updated));
                Press(apply);
                // The notice names the 100-gem cost.
                Assert.Equal("是否花费100钻石申请成为会长？", UIInfo.NoticeText);
                Confirm(game);

                Assert.True(game.RunUntil(() => game.Text(Tip) == "恭喜您已成为新的会长"));
                Assert.Equal(GuildDuty.Master, Client.Me.Guild.MyDuty);
                // The takeover costs 100 gems, 500 - 100 = 400; the player becomes 4, Master, and
                // 10002 drops to 1, Member.
                Assert.Equal(400, (int)Client.Me.Gem.Amount);
                lock (game.Server.State.Sync)
                {
                    var members = game.Server.State.Root["Guilds"]["1001"]["Members"];
                    Assert.Equal(4, (int)members["10001"]);
                    Assert.Equal(1, (int)members["10002"]);
                }
            }
        }
        [Fact]
        public void Guild_info_card_from_the_guild_ranking()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Game.Tap("Rank");
                var board = Shown<RankingBoard>(game);
                Press(board.transform.Find("Tabs/Guild"));
                // Two guild rows; row 0 is 1001.
                Assert.True(game.RunUntil(() => Rows<GuildRankingItem>(board.scrollContent).Length == 2));

                // Pressing a guild row opens its info card.
                Press(Rows<GuildRankingItem>(board.scrollContent)[0]);

                var card = Shown<GuildInfoTipDialog>(game);
                Assert.Equal("铁血军团", card.labName.text);
                Assert.Equal("ID：1001", card.labID.text);
                Assert.Equal("1", card.labRanking.text);
                // The card of 1001 shows rank 1 and its two seeded members out of 30.
                Assert.Equal("2/30", card.labCount.text);
                Assert.Equal("每天记得捐献！", card.labTip.text);
            }
        }
    }
}
