/*
 * Fills the rating-up dialog from UIInfo each time it is enabled, so ShowHeroInfo,
 * ShowHeroOldRating and ShowHeroNewRating must be set beforehand, while RetEnchantItemInfo may be
 * null. It shows the old and new rating frames and battle points, and optionally a returned item
 * and the first new skill. It then stacks the visible extra sections and grows the background to
 * fit them.
 */
using UnityEngine;

namespace UI
{
    public class RatingUpDialog : MonoBehaviour
    {


        public UISprite sprHeroIconBefore;// 刷新前的英雄头像
        public UISprite sprHeroIconAfter;// 刷新后的英雄头像
        public UISprite sprRatingBefore;
        public UISprite sprRatingAfter;
        public UISprite sprBackGround;// 背景图
        public UILabel labBattleBefore;// 刷新前的战力
        public UILabel labBattleAfter;// 刷新后的战力
        public UIProgressBar bar;// 技能进度条
        public UISprite sprSkillIcon;//技能icon
        public UILabel labSkillName;// 技能名称
        public UILabel labSkillIntro;// 技能介绍
        public CommonItemIcon itemIcon;// 物品icon
        public UILabel labItemName;//礼物名字
        public Transform pos;
        /// <summary>
        /// Index 0 is the returned item section and index 1 the new skill section; the layout loop
        /// walks every entry in order.
        /// </summary>
        public UIWidget[] widMore;// 技能，礼物等
        /// <summary>
        /// Background height with no extra section shown; each visible widMore entry adds its own
        /// height.
        /// </summary>
        private int smallHight = 580;

        #region MonoBehaviour
        void OnEnable()
        {
            sprHeroIconBefore.atlas = UIData.GetUIAtlas(UIInfo.ShowHeroInfo.Data.Icon.Content.AtlasName);
            sprHeroIconBefore.spriteName = UIInfo.ShowHeroInfo.Data.Icon.Content.SpriteName;

            // Both hero icons take the same atlas and sprite; only the rating frames and battle
            // points differ between before and after.
            sprHeroIconAfter.atlas = UIData.GetUIAtlas(UIInfo.ShowHeroInfo.Data.Icon.Content.AtlasName);
            sprHeroIconAfter.spriteName = UIInfo.ShowHeroInfo.Data.Icon.Content.SpriteName;

            // The frame sprite name is UIData.HeroFrameName followed by the rating number.
            sprRatingBefore.spriteName = UIData.HeroFrameName + UIInfo.ShowHeroOldRating.Rating;
            sprRatingAfter.spriteName = UIData.HeroFrameName + UIInfo.ShowHeroNewRating.Rating;

            labBattleBefore.text = UIInfo.ShowHeroOldRating.BattlePoint.ToString();
            labBattleAfter.text = UIInfo.ShowHeroNewRating.BattlePoint.ToString();

            if (UIInfo.RetEnchantItemInfo != null)
            {
                itemIcon.SetItemIconData(UIInfo.RetEnchantItemInfo.Data, null, string.Empty);
                labItemName.text = UIInfo.RetEnchantItemInfo.Data.Name + " x" + UIInfo.RetEnchantItemInfo.Amount;
                widMore[0].gameObject.SetActive(true);
            }
            else
            {
                widMore[0].gameObject.SetActive(false);               
            }
            // Only the first new skill is shown, even when several were gained.
            if (UIInfo.ShowHeroNewRating.NewSkill.Count > 0)
            {
                sprSkillIcon.atlas = UIData.GetUIAtlas(UIInfo.ShowHeroNewRating.NewSkill[0].Data.Icon.AtlasName);
                sprSkillIcon.spriteName = UIInfo.ShowHeroNewRating.NewSkill[0].Data.Icon.SpriteName;

                labSkillName.text = UIInfo.ShowHeroNewRating.NewSkill[0].Data.Name;
                labSkillIntro.text = UIInfo.ShowHeroNewRating.NewSkill[0].GetDescription();

                widMore[1].gameObject.SetActive(true);
                bar.value = 0;
            }
            else
            {
                widMore[1].gameObject.SetActive(false);
            }

            sprBackGround.height = smallHight;
            // Running Y for the next section, starting at 0 and moving down by each shown
            // section's height.
            int currend = 0;
            for (int i = 0; i < widMore.Length; i++)
            {
                if (widMore[i].gameObject.activeSelf == false)
                    continue;
                //道具，技能
                widMore[i].transform.SetLocalPositionY(currend);
                currend -= widMore[i].height;
                sprBackGround.height += widMore[i].height;

            }
            // For example, with an item section 100 high and a skill section 200 high,
            // SetLocalPositionY gets 0 and -100, the background becomes 580+300=880 and pos gets
            // 440; with only the item it is 680 and 340.
            pos.SetLocalPositionY(sprBackGround.height / 2);

        }
        #endregion
    }

}
