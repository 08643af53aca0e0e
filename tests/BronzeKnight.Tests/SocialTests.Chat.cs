/*
 * Chat tests for the guild page and the personal page. SendOnChatPage types into a page's Input,
 * presses its Send, waits until the input clears as the sign the send finished, and returns that
 * page's ChatItem rows. The guild test first puts the player in the seeded guild so the Guild tab
 * has a room to post to; the personal test reaches chat through a player's card picked on the
 * level ranking, and each test ends by reading where the server stored the message.
 */
using System.Linq;
using System.Text.Json.Nodes;
using BronzeKnight.Host;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class SocialTests
    {
        /// <summary>
        /// Path of the main menu's chat ticker; pressing it opens ChatBoard on its world page.
        /// </summary>
        private const string ChatTicker = "UI/Menu/ChatButtonBoard";

        /// <summary>Types the message on a chat page and presses its send button; the page's rows once it is sent.</summary>
        private static ChatItem[] SendOnChatPage(Game game, string page, string text)
        {
            Launcher.Type(ChatBoard + "/" + page + "/Input", text);
            Launcher.Press(ChatBoard + "/" + page + "/Send");
            // An empty input is the only completion signal used; if the send fails and the text
            // stays in the box, the wait times out and the assert fails with the message "sent".
            Assert.True(game.RunUntil(() => Launcher.Find(ChatBoard + "/" + page + "/Input").GetComponent<UIInput>().value == string.Empty), "sent");
            return Rows<ChatItem>(game.Find(ChatBoard + "/" + page + "/Table").transform);
        }

        [Fact]
        public void Guild_chat_send_is_kept_for_the_guild()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // Membership is written on both sides, the guild's Members map with the duty
                    // as its integer value and the player's Player.Guild record, the same way
                    // EnterSeededGuild does it.
                    game.Server.State.Root["Guilds"]["1001"]["Members"]["10001"] = (int)GameClient.GuildDuty.Member;
                    game.Server.State.Players["10001"]["Player"]["Guild"] = new JsonObject { ["ID"] = "1001", ["Name"] = "铁血军团" };
                }
                game.EnterGame();
                Launcher.Press(ChatTicker);
                Assert.True(game.RunUntil(() => Launcher.IsShown(ChatBoard + "/WorldChat")), "chat");
                Launcher.Press(ChatBoard + "/Tabs/Guild");
                Assert.True(Launcher.IsShown(ChatBoard + "/GuildChat"));
                Assert.False(Launcher.IsShown(ChatBoard + "/WorldChat"));

                var rows = SendOnChatPage(game, "GuildChat", "今晚打公会首领");
                Assert.Equal("今晚打公会首领", rows.Single().labMsg.text);
                Assert.Contains("测试玩家", rows.Single().labName.text);
                lock (game.Server.State.Sync)
                {
                    Assert.Equal("今晚打公会首领", (string)game.Server.State.Root["Guilds"]["1001"]["Chat"].AsArray().Last()["Msg"]);
                    // PublicChat stays null: a guild message is stored only in the guild's own
                    // Chat array and never reaches world chat.
                    Assert.Null(game.Server.State.Root["PublicChat"]);
                }
            }
        }

        [Fact]
        public void Personal_chat_with_a_player_picked_on_the_rankings()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Game.Tap("Rank");
                var board = Shown<RankingBoard>(game);
                Launcher.Press("UI/Menu/RankingBoard/Tabs/Level");
                // Four rows is the number of players on the level board, the test player included;
                // waiting for it means the list has loaded before a row is picked by name.
                Assert.True(game.RunUntil(() => Rows<PlayerRankingItem>(board.scrollContent).Length == 4));
                Press(Rows<PlayerRankingItem>(board.scrollContent).First(r => r.playerIcon.labName.text == "骑士甲"));
                const string Info = "UI/Dialog/Panel0/ChatPlayerInfoDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Info)), "player info");
                Assert.Equal("骑士甲", game.Text(Info + "/Icon/Name"));
                Assert.Equal("铁血军团", game.Text(Info + "/Guild"));

                Launcher.Press(Info + "/ChatButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(ChatBoard + "/PersonalChat")), "personal chat");
                Assert.False(Launcher.IsShown(ChatBoard + "/WorldChat"));
                Assert.Equal("骑士甲", game.Text(ChatBoard + "/PersonalChat/Player"));

                var rows = SendOnChatPage(game, "PersonalChat", "一起打竞技场吗");
                Assert.Equal("一起打竞技场吗", rows.Single().labMsg.text);
                lock (game.Server.State.Sync)
                {
                    // Single() also proves 10002 had no private messages before; the stored entry
                    // carries the sender's Player record, whose ID is checked.
                    var got = game.Server.State.Players["10002"]["PrivateChat"].AsArray().Single();
                    Assert.Equal("一起打竞技场吗", (string)got["Msg"]);
                    Assert.Equal("10001", (string)got["Player"]["ID"]);
                }
            }
        }
    }
}
