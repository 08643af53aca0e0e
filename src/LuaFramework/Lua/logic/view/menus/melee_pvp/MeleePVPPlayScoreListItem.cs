/*
 * Fills one player row of the melee result list from a FakeMeleePlayer. It points the show button
 * at that player's heroes, sets the icon, score, kill, max-combo and hero-count labels, and tints
 * the backgrounds once by side. A null player blanks the four text labels but leaves the icon,
 * button and tint unchanged.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 角斗赛结算界面，选手数据条目
    /// </summary>
    public class MeleePVPPlayScoreListItem : MonoBehaviour
    {
        public CommonPlayerIcon icon;
        public UILabel labScore;
        public UILabel labKill;
        public UILabel labMaxEvenKill;
        public UILabel labDeath;
        public UISprite[] sprBGs;
        public PVPPlayerShowButton butShow;

        private bool isSet;

        public void UpdateInfo(FakeMeleePlayer player)
        {
            if (player != null)
            {
                butShow.heros = player.teamInfo.Heros;
                butShow.player = player;
                icon.SetData(player.playerInfo);
                this.labScore.text = player.score.Score.ToString();
                this.labKill.text = player.score.KillCount.ToString();
                this.labMaxEvenKill.text = player.score.MaxComboKillCount.ToString();
                // NowHeroIndex - 1 is shown as heroes used out of totalHeroCount. An index past
                // the total is shown in dark red: with 5 heroes, index 6 gives "5/5". Otherwise
                // the count is dark green: index 3 gives "2/5".
                if (player.NowHeroIndex > player.totalHeroCount)
                {
                    labDeath.text = "[c]" + UIData.StrColorDarkRed + (player.NowHeroIndex - 1).ToString() + UIData.StrColorEnd + "[/c]/" + player.totalHeroCount;
                }
                else
                {
                    labDeath.text = "[c]" + UIData.StrColorDarkGreen + (player.NowHeroIndex - 1).ToString() + UIData.StrColorEnd + "[/c]/" + player.totalHeroCount;
                }

                // Colours are set only on the first non-null call, so later updates keep the first
                // tint. The local player gets purple, a player in the same union as
                // FakeMeleePlayer.mineIns gets blue, and everyone else gets beige.
                if (isSet) return;
                isSet = true;

                for (int i = 0; i < sprBGs.Length; i++)
                {
                    if (player.isMine)
                    {
                        sprBGs[i].color = new Color32(178, 145, 253, 255);
                    }
                    else if (player.union == FakeMeleePlayer.mineIns.union)
                    {
                        sprBGs[i].color = new Color32(160, 220, 240, 255);
                    }
                    else
                    {
                        sprBGs[i].color = new Color32(226, 210, 179, 255);
                    }
                }
            }
            else
            {
                labScore.text = string.Empty;
                labKill.text = string.Empty;
                labMaxEvenKill.text = string.Empty;
                labDeath.text = string.Empty;
            }
        }
    }
}
