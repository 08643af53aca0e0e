/*
 * Shows a hero portrait from a HeroInfo. With a hero it loads the portrait and, when present, the
 * frame from the hero's HeroIcon, writes the level and lights one star per rank. Without a hero it
 * hides the portrait and level and turns off every star, while the frame keeps its last sprite.
 * sprIcon is required, and the other widgets are optional.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 英雄头像：图片、边框、等级、星级；无英雄时只留空框
    /// </summary>
    public class CommonHeroIconBase : MonoBehaviour
    {
        public UISprite sprIcon;
        public UISprite sprFrame;
        public UILabel labLevel;
        public UISprite[] sprStars;

        /// <summary>
        /// 当前英雄
        /// </summary>
        [System.NonSerialized]
        public HeroInfo info;

        public virtual void SetData(HeroInfo _info)
        {
            info = _info;
            bool hasHero = info != null;
            sprIcon.gameObject.SetActive(hasHero);
            if (labLevel != null)
            {
                labLevel.gameObject.SetActive(hasHero);
            }
            if (!hasHero)
            {
                SetStars(0);
                return;
            }

            HeroIcon icon = info.GetIcon();
            sprIcon.atlas = UIData.GetUIAtlas(icon.Content.AtlasName);
            sprIcon.spriteName = icon.Content.SpriteName;
            // A HeroIcon without a Frame leaves the frame sprite from the previous hero.
            if (sprFrame != null && icon.Frame != null)
            {
                sprFrame.atlas = UIData.GetUIAtlas(icon.Frame.AtlasName);
                sprFrame.spriteName = icon.Frame.SpriteName;
            }
            if (labLevel != null)
            {
                labLevel.text = "Lv." + icon.Level;
            }
            // A null rank counts as 0, which hides every star.
            SetStars(icon.Rank ?? 0);
        }

        /// <summary>
        /// 显示星级
        /// </summary>
        public void SetStars(int rank)
        {
            if (sprStars == null)
            {
                return;
            }
            for (int i = 0; i < sprStars.Length; i++)
            {
                // With 5 star sprites, rank 3 shows indices 0 to 2. A rank above the array length
                // shows them all.
                sprStars[i].gameObject.SetActive(i < rank);
            }
        }
    }
}
