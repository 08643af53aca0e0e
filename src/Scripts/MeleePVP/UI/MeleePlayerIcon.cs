/*
 * Fills one row of the melee result list from a FakeMeleePlayer, or blanks the row when given
 * null. The score label gets a colored bonus suffix. The death count is colored red once
 * NowHeroIndex passes the hero total. The name background color is chosen once, on the first
 * player shown.
 */
namespace UI
{
    using UnityEngine;

    public class MeleePVPResultItem : MonoBehaviour
    {
        public CommonPlayerIcon playerIcon;
        public UILabel labNickName;
        public UILabel labScore;
        public UILabel labKill;
        public UILabel labMaxEvenKill;
        public UILabel labDeath;
        public UISprite sprAvatar;
        public UISprite sprNameBK;
        public PVPPlayerShowButton butTeam;
        public Color32 normalColor;
        public Color32 meColor;
        /// <summary>
        /// Default color for the bonus suffix on the score label.
        /// </summary>
        public Color32 bonusColor = new Color32(0x4d, 0xa9, 0x2e, 0xff);
        public UISprite[] sprBGs;
        /// <summary>
        /// Set on the first non-null UpdateInfo. After that, the name background keeps its color
        /// even if a different player is passed later.
        /// </summary>
        private bool isSet;

        public void UpdateInfo(GameClient.FakeMeleePlayer player)
        {
            if (player != null)
            {
                this.playerIcon.SetData(player.playerInfo);
                this.sprAvatar.alpha = 1f;
                this.labNickName.text = player.playerInfo.Nickname;
                // Bonus suffix example: Score 120 with WinBonus 20 and Bonus 10 reads "120 + 30",
                // with the " + 30" part in bonusColor. A sum of zero or less shows just "120".
                int num = player.score.WinBonus + player.score.Bonus;
                this.labScore.text = player.score.Score.ToString() + ((num > 0) ? UIData.ColorText($" + {num}", this.bonusColor) : string.Empty);
                this.labKill.text = player.score.KillCount.ToString();
                this.labMaxEvenKill.text = player.score.MaxComboKillCount.ToString();
                this.butTeam.heros = player.teamInfo.Heros;
                this.butTeam.player = player;
                // Red once NowHeroIndex exceeds totalHeroCount, green otherwise. For example,
                // NowHeroIndex 6 with 5 heroes shows a red "5/5".
                if (player.NowHeroIndex > player.totalHeroCount)
                {
                    this.labDeath.text = $"[c]{UIData.StrColorDarkRed}{player.NowHeroIndex - 1}{UIData.StrColorEnd}[/c]/{player.totalHeroCount}";
                }
                else
                {
                    this.labDeath.text = $"[c]{UIData.StrColorDarkGreen}{player.NowHeroIndex - 1}{UIData.StrColorEnd}[/c]/{player.totalHeroCount}";
                }
                if (!this.isSet)
                {
                    this.isSet = true;
                    if (player.isMine)
                    {
                        this.sprNameBK.color = this.meColor;
                    }
                    else
                    {
                        this.sprNameBK.color = this.normalColor;
                    }
                }
            }
            else
            {
                // A null player hides the avatar and clears the labels. butTeam and the name
                // background keep their last values.
                this.sprAvatar.alpha = 0f;
                this.labNickName.text = string.Empty;
                this.labScore.text = string.Empty;
                this.labKill.text = string.Empty;
                this.labMaxEvenKill.text = string.Empty;
                this.labDeath.text = string.Empty;
            }
        }
    }
}
