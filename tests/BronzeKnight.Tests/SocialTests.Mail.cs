/*
 * Opens the second of the two seeded mails, whose body carries a colour-tagged link line, and
 * checks that pressing the mail's hyperlink hands its target to the URL opener that
 * CoreTests.OpenedUrl captures.
 */
using BronzeKnight.Host;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class SocialTests
    {
        [Fact]
        public void A_mail_link_opens_its_address()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Game.Tap("Mail");
                Assert.True(game.RunUntil(() => MailListDialog.instance != null
                    && Rows<MailListItem>(MailListDialog.instance.scrollContent).Length == 2));
                Press(Rows<MailListItem>(MailListDialog.instance.scrollContent)[1]);
                Assert.True(game.RunUntil(() => MailDialog.instance != null && MailDialog.instance.gameObject.activeInHierarchy));
                Assert.Equal("新版本详见 [99ff00]点击下面链接[-] 。", MailDialog.instance.labBody.text);
                Assert.True(MailDialog.instance.hyperlink.gameObject.activeSelf);

                // OpenedUrl runs the press it is given and returns the address the client tried to
                // open during it.
                Assert.Equal("http://127.0.0.1/news", CoreTests.OpenedUrl(() => Press(MailDialog.instance.hyperlink)));
            }
        }
    }
}
