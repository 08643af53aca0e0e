using System.Linq;
using System.Text.Json.Nodes;
using BronzeKnight.Host;
using GameClient;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public class SocialTests
    {
        private const string ChatBoard = "UI/Menu/ChatBoard(Clone)";

        [Fact]
        public void World_chat_send_shows_the_message()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                MenuRootController.instance.ShowMenu(MenuType.Chat);
                Assert.True(game.RunUntil(() => Object.FindObjectOfType<WorldChat>() != null));
                var chat = Object.FindObjectOfType<WorldChat>();

                chat.inputChat.value = "大家好";
                chat.SendMsg(chat.inputChat.value);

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
                var ticker = Object.FindObjectOfType<ChatButtonBoard>();
                JsonObject player;
                lock (game.Server.State.Sync)
                    player = game.Server.State.Players["10002"]["Player"].DeepClone().AsObject();

                game.Server.Push(10001, "Chat.OnPublicMsg", new JsonArray(new JsonObject
                {
                    ["Player"] = player, ["Msg"] = "有人组队吗", ["Time"] = GameServer.ServerState.Now
                }));

                Assert.True(game.RunUntil(() => ticker.labText[0].text.EndsWith("有人组队吗")));
                Assert.Contains("骑士甲", ticker.labText[0].text);
                Assert.Equal(string.Empty, ticker.labText[1].text);
            }
        }
        private const string Tip = "UI/Load/TextTip/Text";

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
                MenuRootController.instance.ShowMenu(MenuType.Friend);
                Assert.True(game.RunUntil(() => Object.FindObjectOfType<MyFriendWindow>() != null
                    && Rows<FriendListItem>(Object.FindObjectOfType<MyFriendWindow>().friendList).Length == 1));
                var window = Object.FindObjectOfType<MyFriendWindow>();
                var row = Rows<FriendListItem>(window.friendList)[0];
                Assert.Equal("好友数量：1/20", window.labCount.text);
                Assert.Equal("骑士甲", row.icon.labName.text);
                Assert.Equal("x2", row.labStaminaCount.text);

                window.AllGetButton();
                Assert.True(game.RunUntil(() => game.Text(Tip) == "成功领取2点体力"));
                Assert.Equal("x0", row.labStaminaCount.text);
                window.AllSendButton();
                Assert.True(game.RunUntil(() => game.Text(Tip) == "体力赠送成功"));
                window.AllSendButton();
                Assert.True(game.RunUntil(() => game.Text(Tip) == "没有可赠送体力"));
                lock (game.Server.State.Sync)
                {
                    var players = game.Server.State.Players;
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
                MenuRootController.instance.ShowMenu(MenuType.Friend);
                Assert.True(game.RunUntil(() => Object.FindObjectOfType<FriendRequestWindow>() != null
                    && Rows<FriendRequestListItem>(Object.FindObjectOfType<FriendRequestWindow>().friendList).Length == 1));
                var requests = Object.FindObjectOfType<FriendRequestWindow>();
                var friends = Object.FindObjectOfType<MyFriendWindow>();
                Assert.Equal("骑士乙", Rows<FriendRequestListItem>(requests.friendList)[0].icon.labName.text);

                requests.AllAgreeButton();

                Assert.True(game.RunUntil(() => Rows<FriendListItem>(friends.friendList).Length == 2));
                Assert.Equal("好友数量：2/20", friends.labCount.text);
                Assert.False(Rows<FriendRequestListItem>(requests.friendList)[0].butAgree.IsEnable);
                Assert.Empty(Client.Friend.RequestList);
                lock (game.Server.State.Sync)
                {
                    var players = game.Server.State.Players;
                    Assert.NotNull(players["10001"]["Friends"]["10003"]);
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
                MenuRootController.instance.ShowMenu(MenuType.Friend);
                Assert.True(game.RunUntil(() => Object.FindObjectOfType<FindFriendWindow>() != null
                    && Rows<FriendFindListItem>(Object.FindObjectOfType<FindFriendWindow>().playerList).Length == 2));
                var find = Object.FindObjectOfType<FindFriendWindow>();
                Assert.Equal("10001", find.labMyId.text);

                find.input.value = "丙";
                find.FindFriendList();
                Assert.True(game.RunUntil(() => Rows<FriendFindListItem>(find.playerList).Length == 1));
                var row = Rows<FriendFindListItem>(find.playerList)[0];
                Assert.Equal("骑士丙", row.icon.labName.text);
                row.RequestButton();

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
                DialogRootController.instance.ShowDialog(DialogType.MailList);
                Assert.True(game.RunUntil(() => MailListDialog.instance != null
                    && Rows<MailListItem>(MailListDialog.instance.scrollContent).Length == 2));
                var row = Rows<MailListItem>(MailListDialog.instance.scrollContent)[0];
                Assert.Equal("开服奖励", row.labMailName.text);
                Assert.Equal("发件人：系统", row.labAuthor.text);
                Assert.True(row.goUnReadTag.activeSelf);

                UICamera.Notify(row.gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MailDialog.instance != null && MailDialog.instance.gameObject.activeInHierarchy));
                var mail = MailDialog.instance;
                Assert.Equal("开服奖励", mail.labTitle.text);
                Assert.Equal("欢迎来到青铜骑士，这是您的开服奖励。", mail.labBody.text);
                Assert.Equal("领取", mail.labButtonText.text);
                Assert.Equal(new[] { "[b]100", "[b]5000" }, mail.posItem.GetComponentsInChildren<CommonItemIcon>().Select(i => i.labAmount.text));

                UICamera.Notify(mail.GetComponentInChildren<MailButton>().gameObject, "OnClick", null);

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("成功领取", UIInfo.GetItemDialogTitle);
                Assert.True(row.goReadTag.activeSelf);
                Assert.Equal(600, (int)Client.Me.Gem.Amount);
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    Assert.Equal(600, (int)player["Bag"]["2"]);
                    Assert.True((bool)player["Mail"][0]["IsRead"]);
                }
            }
        }
    }
}
