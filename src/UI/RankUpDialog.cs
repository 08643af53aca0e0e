/*
 * Rank-up result dialog: each time it is enabled, it plays the rank-up sound and shows the same
 * hero twice, with old and new star counts, base stats and talent maximum levels. All of its data
 * comes from UIInfo.ShowHeroInfo, ShowHeroOldRank and ShowHeroNewRank, so these must be set before
 * the dialog is activated.
 */
using UnityEngine;
using GameClient;
using XPlugin.Data.Json;
namespace UI
{
    public class RankUpDialog : MonoBehaviour
    {
        public CommonHeroIcon heroIconBefore;
        public CommonHeroIcon heroIconAfter;
        public UILabel labMaxLifeBefore;//生命
        public UILabel labMaxLifeAfter;
        public UILabel labPAttackBefore;//物理攻击
        public UILabel labPAttackAfter;
        public UILabel labMAttackBefore;//魔法攻击
        public UILabel labMAttackAfter;
        public UILabel labPArmorBefore;//物理防御
        public UILabel labPArmorAfter;
        public UILabel labMArmorBefore;//魔法防御
        public UILabel labMArmorAfter;
        public UILabel labTalentLvBefore;//天赋等级
        public UILabel labTalentLvAfter;        
        public GameObject goNewTalent;
        public UISprite sprTalentIcon;
        public UILabel labTalentName;
        public UILabel labTalentIntro;
        public UISprite sprBackGround;
        // Use this for initialization
        void Start()
        {
        }

        void OnEnable()
        {
            AudioController.Instance.SetAudio(AudioName.Audio_Rating_Up, false, AudioState.Play);
            // Both icons take the same hero and differ only in SetStars, so the star change is the
            // visible difference between them.
            heroIconBefore.SetData(UIInfo.ShowHeroInfo);
            heroIconBefore.SetStars(UIInfo.ShowHeroOldRank.Rank);
            heroIconAfter.SetData(UIInfo.ShowHeroInfo);
            heroIconAfter.SetStars(UIInfo.ShowHeroNewRank.Rank);
            // Life and attack use format "0.", which rounds to a whole number, so 1234.6 shows as
            // 1235.
            labMaxLifeBefore.text = UIInfo.ShowHeroOldRank.BaseAttr.Life.ToString("0.");
            labPAttackBefore.text = UIInfo.ShowHeroOldRank.BaseAttr.PAttack.ToString("0.");
            labMAttackBefore.text = UIInfo.ShowHeroOldRank.BaseAttr.MAttack.ToString("0.");
            // Armor uses format "0.0", which keeps one decimal, so 12.34 shows as 12.3.
            labPArmorBefore.text = UIInfo.ShowHeroOldRank.BaseAttr.PArmor.ToString("0.0");
            labMArmorBefore.text = UIInfo.ShowHeroOldRank.BaseAttr.MArmor.ToString("0.0");
            //talent
            labTalentLvBefore.text = UIInfo.ShowHeroOldRank.TalentMaxLevel.ToString();
            //new --

            labMaxLifeAfter.text = UIInfo.ShowHeroNewRank.BaseAttr.Life.ToString("0.");
            labPAttackAfter.text = UIInfo.ShowHeroNewRank.BaseAttr.PAttack.ToString("0.");
            labMAttackAfter.text = UIInfo.ShowHeroNewRank.BaseAttr.MAttack.ToString("0.");
            labPArmorAfter.text = UIInfo.ShowHeroNewRank.BaseAttr.PArmor.ToString("0.0");
            labMArmorAfter.text = UIInfo.ShowHeroNewRank.BaseAttr.MArmor.ToString("0.0");
            labTalentLvAfter.text = UIInfo.ShowHeroNewRank.TalentMaxLevel.ToString();
        }    
    }
}
