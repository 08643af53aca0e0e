/*
 * Seeds player 10001 with one level 1 artifact and a pending level 3 artifact gift from friend
 * 10002, then collects the gift through the friend list's gift dialog. The checks follow the
 * get-item dialog, the client's artifact, gold and friend caches, and finally the server's JSON
 * state, read again under its lock.
 */
using System.Text.Json.Nodes;
using GameClient;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class SocialTests
    {
        [Fact]
        public void Collecting_an_artifact_gifted_by_a_friend()
        {
            using (var game = new Game())
            {
                // Server state is edited before EnterGame so the client loads the seeded artifact
                // and gift at login; every touch of that state, here and in the checks, is done
                // under State.Sync.
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    player["Artifacts"] = JsonNode.Parse("[{\"ID\": 1, \"Index\": 0, \"Level\": 1, \"Exp\": 0, \"MainSkill\": 9101, \"Skill\": [1, 2, 3]}]");
                    // Gift slots are keyed by a string number, "1" here, and an artifact gift's
                    // Item is a whole artifact record: Level 3, with the same ID 1 the player
                    // already owns at level 1.
                    player["Friends"]["10002"]["Gift"]["1"] = new JsonObject
                    {
                        ["Type"] = (int)FriendGiftType.Artifact, ["Time"] = GameServer.ServerState.Now,
                        ["Item"] = JsonNode.Parse("{\"ID\": 1, \"Index\": 0, \"Level\": 3, \"Exp\": 0, \"MainSkill\": 9101, \"Skill\": [1, 2, 3]}")
                    };
                }
                game.EnterGame();
                var dialog = OpenGifts(game);
                Assert.True(game.RunUntil(() => Rows<GetGiftItem>(dialog.scrollContent).Length == 1));
                var row = Rows<GetGiftItem>(dialog.scrollContent)[0];
                Assert.Equal("青铜剑", row.labName.text);
                Assert.Equal("Lv.3", row.level.text);

                Press(row.transform.Find("Get"));

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("领取礼物", UIInfo.GetItemDialogTitle);
                Assert.True(game.RunUntil(() => Rows<RewardListItem>(GetItemDialog.instance.scrollContent).Length == 1));
                var reward = Rows<RewardListItem>(GetItemDialog.instance.scrollContent)[0];
                Assert.Equal("青铜剑", reward.item.labName.text);
                Assert.True(reward.sprRating.gameObject.activeSelf);
                // The gifted copy does not replace the owned one: it is stored as a second
                // artifact 1 with Index 1 (checked on the server below), and the client reports
                // its level as 3.
                Assert.Equal(3, (int)Client.Artifact.GetInfo(1, 1).Level.Level);
                Assert.Equal(9000, (int)Client.Me.Gold.Amount);
                Assert.False(Client.Friend["10002"].HasGift);
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    Assert.Equal(1, (int)player["Artifacts"][1]["Index"]);
                    Assert.Equal(9000, (int)player["Bag"]["1"]);
                    // Collecting empties the friend's Gift object on the server, which matches
                    // HasGift turning false in the client.
                    Assert.Empty(player["Friends"]["10002"]["Gift"].AsObject());
                }
            }
        }
    }
}
