/*
 * Shared navigation helpers for the social tests, and the tests that use them most. OpenFriends is
 * the entry to the friend board; OpenRequests, OpenSendGift and OpenGifts each start from it, and
 * OpenJoinRequest seeds a join request and walks an elder from the guild board to the request
 * list. Each helper waits for its window to show, and most wait for their list to fill, so a test
 * can read rows at once. The tests press buttons as a player would, check the client's widgets and
 * caches, then check the server's JSON state under its lock.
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
    /// <summary>
    /// The social screens' buttons, pressed as the player presses them.
    /// </summary>
    public partial class SocialTests
    {
        /// <summary>
        /// Path prefixes that end in a slash, so child names are appended directly: Friends +
        /// "Tabs/Request" is the friend board's request tab.
        /// </summary>
        private const string Friends = "UI/Menu/FriendBoard/";
        private const string Enter = "UI/Menu/GuildEnterBoard/";
        private const string Icons = "UI/Menu/MainMidTopBoard/";

        /// <summary>
        /// The friend board from the top-right menu, on its friend list.
        /// </summary>
        private static MyFriendWindow OpenFriends(Game game)
        {
            Launcher.Press("UI/Menu/TopRightBoard/List/Friend");
            var window = Shown<MyFriendWindow>(game);
            // At least one friend row must load; the seeded data gives the player one friend,
            // 10002, whose row the tests take as row 0.
            Assert.True(game.RunUntil(() => Rows<FriendListItem>(window.friendList).Length > 0));
            return window;
        }

        private static FriendRequestWindow OpenRequests(Game game)
        {
            // Goes through the friend list first, since the request tab sits on the same friend
            // board.
            OpenFriends(game);
            Launcher.Press(Friends + "Tabs/Request");
            var requests = Shown<FriendRequestWindow>(game);
            // Exactly one pending request is expected, the seeded one from 10003, which the accept
            // and refuse tests both rely on.
            Assert.True(game.RunUntil(() => Rows<FriendRequestListItem>(requests.friendList).Length == 1));
            return requests;
        }

        private static SendGiftDialog OpenSendGift(Game game)
        {
            // Uses the SendGift button on the first friend row, so every gift sent from this
            // dialog goes to 10002.
            Press(Rows<FriendListItem>(OpenFriends(game).friendList)[0].transform.Find("SendGift"));
            var dialog = Shown<SendGiftDialog>(game);
            // Waits until the giftable item rows have loaded before returning the dialog.
            Assert.True(game.RunUntil(() => Rows<SendGiftItem>(dialog.scrollitem).Length > 0));
            return dialog;
        }

        private static GetGiftDialog OpenGifts(Game game)
        {
            // The get-gift button of the first friend row; callers seed a gift before login and
            // wait for the gift rows themselves.
            Press(Rows<FriendListItem>(OpenFriends(game).friendList)[0].sprGetGiftBut);
            return Shown<GetGiftDialog>(game);
        }

        /// <summary>
        /// The OK of the confirm dialog.
        /// </summary>
        private static void Confirm(Game game)
        {
            // Presses OK on the NoticeDialog that is active; Shown waits for it, so calling this
            // straight after the press that raises the notice is enough.
            Press(Shown<NoticeDialog>(game).transform.Find("OKButton"));
        }

        /// <summary>
        /// An elder of the seeded guild opens its join requests: one, from 骑士丁.
        /// </summary>
        private static GuildApplyRecordItem OpenJoinRequest(Game game)
        {
            // The requester 10005 is reached through Player(10005); its nickname is set so the row
            // and the notices can be checked by name, and the request is timed at the server's
            // now.
            lock (game.Server.State.Sync)
            {
                game.Server.State.Player(10005)["Player"]["Nickname"] = "骑士丁";
                game.Server.State.Root["Guilds"]["1001"]["Requests"]["10005"] = GameServer.ServerState.Now;
            }
            var board = EnterSeededGuild(game, GuildDuty.Elder);
            // The elder's new-request mark must already be lit on entering the guild, from the
            // request seeded above.
            Assert.True(Client.Guild.NewRequestMark.IsNotify);
            Press(board.GetComponentInChildren<GuildManageButton>());
            Press(Shown<GuildManageDialog>(game).GetComponentInChildren<GuildRequestListButton>());
            var dialog = Shown<GuildApplyRecordDialog>(game);
            // One request row, the one seeded above; it is returned so the caller presses its
            // buttons.
            Assert.True(game.RunUntil(() => Rows<GuildApplyRecordItem>(dialog.scrollContent).Length == 1));
            return Rows<GuildApplyRecordItem>(dialog.scrollContent)[0];
        }

        [Fact]
        public void Refusing_a_friend_request()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                var row = Rows<FriendRequestListItem>(OpenRequests(game).friendList)[0];

                Press(row.butRefuse);

                // Refusing disables both buttons of the row, which is the sign used that the
                // server has answered.
                Assert.True(game.RunUntil(() => !row.butRefuse.IsEnable));
                Assert.False(row.butAgree.IsEnable);
                lock (game.Server.State.Sync)
                {
                    var players = game.Server.State.Players;
                    // The request is removed from 10001's FriendRequests and 10003 is not added as
                    // a friend.
                    Assert.Empty(players["10001"]["FriendRequests"].AsObject());
                    Assert.Null(players["10001"]["Friends"]["10003"]);
                }
            }
        }

        [Fact]
        public void Sending_an_artifact_to_a_friend()
        {
            using (var game = new Game())
            {
                // Two artifacts: ID 1 at level 2 and ID 2, the one the comment below calls the
                // shield, which the send list leaves out.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Artifacts"] = JsonNode.Parse("[{\"ID\":1,\"Index\":0,\"Level\":2,\"Exp\":0,\"MainSkill\":9101,\"Skill\":[1,2,3]},"
                        + "{\"ID\":2,\"Index\":0,\"Level\":1,\"Exp\":0,\"MainSkill\":9102,\"Skill\":[1,2,3]}]");
                game.EnterGame();
                var dialog = OpenSendGift(game);

                Press(dialog.transform.Find("Tags/Artifact"));
                Assert.True(dialog.artifactPanel.gameObject.activeSelf);
                Assert.False(dialog.itemPanel.gameObject.activeSelf);
                Assert.True(dialog.transform.Find("Tags/Artifact/On").gameObject.activeSelf);
                Assert.False(dialog.transform.Find("Tags/Item/On").gameObject.activeSelf);
                // the shield cannot be given
                Assert.True(game.RunUntil(() => Rows<SendArtifactItem>(dialog.scrollArtifact).Length == 1));
                // Only artifact 1 is listed, shown with its level 2; pressing it fills the
                // dialog's item label and marks the row selected.
                var sword = Rows<SendArtifactItem>(dialog.scrollArtifact)[0];
                Assert.Equal("Lv.2", sword.level.text);
                Press(sword);
                Assert.Equal("青铜剑", dialog.labItem.text);
                Assert.True(sword.selected.activeSelf);
                // holding the chosen artifact's icon shows its tip
                var icon = dialog.transform.Find("ArtifactIcon").gameObject;
                // Sends the NGUI press-down message to the icon; the release message below must
                // close the tip again.
                UICamera.Notify(icon, "OnPress", true);
                var tip = Shown<ArtifactInfoTipDialog>(game);
                Assert.Equal("青铜剑", tip.labName.text);
                UICamera.Notify(icon, "OnPress", false);
                Assert.True(game.RunUntil(() => !tip.gameObject.activeInHierarchy));
                Press(dialog.transform.Find("Send"));

                Assert.True(game.RunUntil(() => game.Text(Tip).Contains("赠送神器")));
                Assert.Contains("青铜剑", game.Text(Tip));
                // Once sent, the artifact leaves the send list, which drops to no rows.
                Assert.True(game.RunUntil(() => Rows<SendArtifactItem>(dialog.scrollArtifact).Length == 0));
                lock (game.Server.State.Sync)
                {
                    var players = game.Server.State.Players;
                    // Only artifact 2 stays with the player; the friend's slot "1" holds the sent
                    // record with its level 2 kept.
                    Assert.Equal(2, (int)players["10001"]["Artifacts"].AsArray().Single()["ID"]);
                    var gift = players["10002"]["Friends"]["10001"]["Gift"]["1"];
                    Assert.Equal((int)FriendGiftType.Artifact, (int)gift["Type"]);
                    Assert.Equal(2, (int)gift["Item"]["Level"]);
                }
            }
        }

        [Fact]
        public void Throwing_away_a_gift_from_a_friend()
        {
            using (var game = new Game())
            {
                // An item gift of two of item 12, the same gift the collect test seeds, so the two
                // tests differ only in the button pressed.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Friends"]["10002"]["Gift"]["1"] = new JsonObject
                    {
                        ["Type"] = (int)FriendGiftType.Item, ["Time"] = GameServer.ServerState.Now,
                        ["Item"] = new JsonObject { ["ID"] = 12, ["Amount"] = 2 }
                    };
                game.EnterGame();
                var dialog = OpenGifts(game);
                Assert.True(game.RunUntil(() => Rows<GetGiftItem>(dialog.scrollContent).Length == 1));

                Press(Rows<GetGiftItem>(dialog.scrollContent)[0].transform.Find("Delete"));
                // The throw-away notice text is read from UIInfo before the confirm is pressed.
                Assert.Equal("该礼物将消失，是否确定？", UIInfo.NoticeText);
                Confirm(game);

                Assert.True(game.RunUntil(() => Rows<GetGiftItem>(dialog.scrollContent).Length == 0));
                Assert.False(Client.Friend["10002"].HasGift);
                lock (game.Server.State.Sync)
                {
                    Assert.Empty(game.Server.State.Players["10001"]["Friends"]["10002"]["Gift"].AsObject());
                    // Bag "12" stays null: throwing the gift away gives none of the item, where
                    // collecting the same gift leaves 2.
                    Assert.Null(game.Server.State.Players["10001"]["Bag"]["12"]);
                }
            }
        }

        [Fact]
        public void Guild_elder_refuses_a_join_request()
        {
            using (var game = new Game())
            {
                var row = OpenJoinRequest(game);

                Press(row.transform.Find("Buttons/Refuce"));
                Assert.Equal("是否拒绝“骑士丁”的入会申请？", UIInfo.NoticeText);
                Confirm(game);

                Assert.True(game.RunUntil(() => game.Text(Tip) == "已拒绝申请"));
                Assert.Equal("已拒绝请求", row.labButtonText.text);
                // Three members remain, the guild's two seeded members and the elder; 10005 is not
                // added.
                Assert.Equal(3, (int)Client.Me.Guild.CurrentMembers);
                lock (game.Server.State.Sync)
                {
                    var guild = game.Server.State.Root["Guilds"]["1001"];
                    Assert.Null(guild["Requests"]["10005"]);
                    // Refusal clears the request and leaves Members without 10005.
                    Assert.Null(guild["Members"]["10005"]);
                }
            }
        }

        [Fact]
        public void Social_dialog_share_and_invite_tabs()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Social"] = new JsonObject { ["InviteCount"] = 1 };
                game.EnterGame();
                Launcher.Press(Icons + "Social");
                var dialog = Shown<SocialDialog>(game);

                Press(dialog.transform.Find("Tabs/Share"));
                Assert.Equal("分享", dialog.labButtonText.text);
                Assert.Equal("每日首次分享成功可获得奖励，通过邮件发送", dialog.labRewardTip.text);
                Press(dialog.transform.Find("PraiseShare/Button"));
                // the share card: its share button opens the share dialog on the captured card, whose share is logged
                var card = Shown<ShareObjectSwitch>(game);
                Press(card.btnShare);
                var share = Shown<ShareDialog>(game);
                Assert.True(card.transform.Find("Logo").gameObject.activeSelf);
                Assert.Equal("测试玩家", share.labName.text);
                Assert.Equal("1区 青铜骑士", share.labServer.text);
                // The screenshot texture and the Share button are both waited for before Share is
                // pressed.
                Assert.True(game.RunUntil(() => share.texScreenShot.mainTexture != null && share.transform.Find("Share").gameObject.activeSelf));
                string shared = null;
                // Keeps the last log line that starts with "[Share]" and leaves the earlier value
                // for any other line; the handler is removed right after the press, so only a line
                // logged during that press is caught.
                Application.LogCallback log = (text, stack, type) => shared = text.StartsWith("[Share]") ? text : shared;
                Application.logMessageReceived += log;
                Press(share.transform.Find("Share"));
                Application.logMessageReceived -= log;
                Assert.Equal("[Share] Share screen shot", shared);
                Press(share.transform.Find("Back"));
                // Back on the share dialog returns to the card, whose share button shows again;
                // the card's own Back then returns to the social dialog.
                Assert.True(game.RunUntil(() => card.btnShare.gameObject.activeSelf));
                Press(card.transform.Find("Back"));
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.Social));

                Press(dialog.transform.Find("Tabs/Invite"));
                Assert.False(dialog.goPraiseShare.activeSelf);
                // The count comes from the seeded InviteCount of 1; the reward text begins with
                // the one-invite line and contains the five-invite line.
                Assert.Equal("已成功邀请1人", dialog.InvitePage.labCount.text);
                Assert.StartsWith("邀请1人：钻石x50", dialog.InvitePage.labRewards.text);
                Assert.Contains("邀请5人：钻石x200\n", dialog.InvitePage.labRewards.text);
            }
        }

        [Fact]
        public void Invite_rules_show_the_rewards_of_both_sides()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Launcher.Press(Icons + "Invite");

                Press(Shown<InviteCodeDialog>(game).transform.Find("Rule"));

                var rules = Shown<InviteRuleDialog>(game);
                // The inviter's side (inviteReward) and the invitee's side (beInviteReward) each
                // show their first reward icon with its amount.
                Assert.Equal("钻石", rules.inviteReward.icons[0].labName.text);
                Assert.Equal("x100", rules.inviteReward.icons[0].labAmount.text);
                Assert.Equal("金币", rules.beInviteReward.icons[0].labName.text);
                Assert.Equal("x10000", rules.beInviteReward.icons[0].labAmount.text);
            }
        }
        [Fact]
        public void On_a_TV_a_notice_link_shows_its_QR_code()
        {
            using (var game = new Game())
            {
                // A Notice activity whose go-to view is "url", with the target in GotoViewArgs;
                // all four time fields are 0.
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Activities"].AsArray().Add(new JsonObject
                    {
                        ["ID"] = 901, ["Version"] = 1, ["Type"] = (int)ActivityType.Notice, ["Index"] = 901, ["Title"] = "公告", ["IconID"] = 1,
                        ["ShowTimeBegin"] = 0, ["ShowTimeEnd"] = 0, ["StartTime"] = 0, ["EndTime"] = 0,
                        ["PicURL"] = game.Server.Url + "/notice901.png", ["GotoViewName"] = "url", ["GotoViewArgs"] = "https://bk.example/news"
                    });
                game.EnterGame();
                // TV mode is switched on in the client config after login and before the notice
                // list is opened.
                Client.Config.IsTVMode = true;
                Launcher.Press(Icons + "NoticeList");
                // Takes the first active item, skipping any inactive ones in the dialog, then
                // waits for its content to show.
                var item = Shown<NoticeListDialog>(game).GetComponentsInChildren<NoticeListItem>().First(i => i.gameObject.activeSelf);
                Assert.True(game.RunUntil(() => item.goContent.activeSelf));

                Press(item.goToBtn);

                var code = Shown<UserCenterScanCodeDialog>(game);
                // In TV mode the go-to button shows a scan-code dialog carrying the notice's
                // GotoViewArgs and a generated code texture.
                Assert.Equal("https://bk.example/news", code.mCodeUrl);
                Assert.NotNull(code.codeTexture.mainTexture);
            }
        }
    }
}
