/*
 * Fills the talent page for a hero. It pushes each talent into the matching row, shows the hero's
 * soul stone count, and sets a progress bar and label from the rank's used versus total soul
 * stones. A null or locked hero leaves the page unchanged. SetData defers to its XLua hotfix
 * delegate when one is set.
 */
namespace UI
{
    using GameClient;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class TalentPage : MonoBehaviour
    {
        public TalentListItem[] talents;
        public UILabel labProgress;
        public UILabel labNowAmount;
        public CommonItemIcon chipIcon;
        public UIProgressBar bar;
        public CommonButton butUpgrade;
        private HeroInfo info;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_SetData;

        public TalentPage()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        public void SetData(HeroInfo _info)
        {
            if (__Hotfix0_SetData != null)
            {
                __Hotfix0_SetData.Invoke(this, _info);
            }
            else
            {
                if ((_info == null) || !_info.IsUnlocked)
                {
                    return;
                }
                this.info = _info;
                // Talents beyond the number of row components are skipped, and any extra rows keep
                // their previous data.
                for (int i = 0; i < this.info.Talents.Count; i++)
                {
                    if (i < this.talents.Length)
                    {
                        this.talents[i].SetData(this.info.Talents[i]);
                    }
                }
                this.chipIcon.SetItemIconData(this.info.SoulStone, null, string.Empty);
                this.labNowAmount.text = "x" + this.info.NowSoulStone;
                // Casting the divisor to float keeps the fraction: 30 used of 120 gives 0.25 and
                // the label reads 30/120. At 1 or more, the label shows the full-energy text
                // instead.
                this.bar.value = this.info.Rank.CurrentUsedSoulStone / ((float) this.info.Rank.UpgradeTotalSoulStone);
                if (this.bar.value >= 1f)
                {
                    this.labProgress.text = "灵魂能量已满";
                }
                else
                {
                    this.labProgress.text = this.info.Rank.CurrentUsedSoulStone.ToString() + "/" + this.info.Rank.UpgradeTotalSoulStone.ToString();
                }
                // The upgrade button is disabled only at max rank.
                this.butUpgrade.IsEnable = this.info.Rank.GetUpgradeState() != HeroRankUpgradeState.MaxRank;
            }
        }
    }
}
