/*
 * Shows one player's portrait, current hero health and live kill, death and score counters on the
 * melee HUD. SetPlayer stores the player, and Update then rewrites the three labels every frame
 * until a player is set.
 */
namespace UI
{
    using GameClient;
    using UnityEngine;

    public class MeleePVPPlayerIcon : MonoBehaviour
    {
        public CommonHeroIcon HeroIcon;
        public CommonPlayerIcon PlayerIcon;
        public Game.HUDProgressBase Hp;
        public UILabel LabKill;
        public UILabel LabDeath;
        public UILabel LabScore;
        private FakeMeleePlayer player;

        public void SetPlayer(FakeMeleePlayer info)
        {
            this.player = info;
            this.PlayerIcon.SetData(this.player.playerInfo);
        }

        public void SetHero(HeroInfo info)
        {
            this.HeroIcon.SetData(info);
        }

        public void SetHp(Game.CharacterHealth info)
        {
            this.Hp.characterHealth = info;
        }

        private void Update()
        {
            if (this.player != null)
            {
                this.LabKill.text = this.player.score.KillCount.ToString();
                // Shows deaths as NowHeroIndex - 1 over the team size. For example, NowHeroIndex 3
                // with 5 heroes reads "2/5".
                this.LabDeath.text = $"{(this.player.NowHeroIndex - 1)}/{this.player.totalHeroCount}";
                this.LabScore.text = this.player.score.Score.ToString();
            }
        }
    }
}
