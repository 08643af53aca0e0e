/*
 * Opens the card of the only friend from the friend list, deletes the friend after the confirm
 * notice, and checks that the card swaps its delete button for an add button. It then checks that
 * the friendship is gone from both players' server records and that pressing add files a fresh
 * request with 10002.
 */
using System.Text.Json.Nodes;
using BronzeKnight.Host;
using GameClient;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class SocialTests
    {
        [Fact]
        public void Deleting_a_friend_from_the_player_card()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                var window = OpenFriends(game);
                Press(Rows<FriendListItem>(window.friendList)[0]);
                const string Card = "UI/Dialog/Panel0/ChatPlayerInfoDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Card)), "player card");
                // While the two are friends the card shows DeleteButton and hides AddButton; the
                // asserts after the confirm check the reverse.
                Assert.False(Launcher.IsShown(Card + "/AddButton"));

                Launcher.Press(Card + "/DeleteButton");
                Assert.Equal("确定删除好友“骑士甲”？", Shown<NoticeDialog>(game).labText.text);
                Confirm(game);

                Assert.True(game.RunUntil(() => Launcher.IsShown(Card + "/AddButton")), "add instead of delete");
                Assert.False(Launcher.IsShown(Card + "/DeleteButton"));
                Assert.Empty(Rows<FriendListItem>(window.friendList));
                Assert.Null(Client.Friend["10002"]);
                Launcher.Press(Card + "/AddButton");
                Assert.True(game.RunUntil(() => game.Text(Tip) == "申请发送成功"));
                lock (game.Server.State.Sync)
                {
                    var players = game.Server.State.Players;
                    // Deletion is two-sided: 10001's entry for 10002 and 10002's entry for 10001
                    // are both removed, while the new request sits in 10002's FriendRequests.
                    Assert.Null(players["10001"]["Friends"]["10002"]);
                    Assert.Null(players["10002"]["Friends"]["10001"]);
                    Assert.NotNull(players["10002"]["FriendRequests"]["10001"]);
                }
            }
        }
    }
}
