/*
 * Draws the shared part of a rune stone slot: its icon, a rating frame, and enchant stars. An
 * equipped stone gets full color, a frame chosen by its rating, and stars for its level. Any other
 * state gets a grey icon, the "0" frame, and hidden stars.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class EquipmentIconBase : MonoBehaviour
    {
        public UISprite sprFrame;
        public UISprite sprIcon;
        public UIToggle[] togStars;

        public GameObject goEnchantLv;

        protected RuneStoneInfo info;

        public void SetInfo(RuneStoneInfo _info)
        {
            info = _info;
            sprIcon.atlas = UIData.GetUIAtlas(info.Data.Icon.Content.AtlasName);
            sprIcon.spriteName = info.Data.Icon.Content.SpriteName;

            RuneStoneEquipState type = info.GetEquipState();
            if (type == RuneStoneEquipState.Equiped)
            {
                sprIcon.color = Color.white;
                sprFrame.spriteName = UIData.RuneStoneFrameName + info.Data.Rating;
                SetEnchantRanking((int)info.Level.Level, info.Level.MaxLevel);
            }
            else
            {
                sprIcon.color = UIData.GrayAlpha;
                sprFrame.spriteName = UIData.RuneStoneFrameName +"0";
                // A max of 0 hides the whole star group.
                SetEnchantRanking(0,0);
            }
        }

        /// <summary>
        /// With ranking 2, max 4 and 6 toggles, stars 0 and 1 are on, 2 and 3 are off, and 4 and 5
        /// are hidden. A max above the toggle count shows only as many stars as there are toggles.
        /// </summary>
        private void SetEnchantRanking(int _ranking,int _maxRanking)
        {
            if(_maxRanking <= 0)
            {
                goEnchantLv.SetActive(false);
                return;
            }
            else
            {
                goEnchantLv.SetActive(true);
            }
            for (int i = 0; i < togStars.Length; i++)
            {
                if (i < _maxRanking)
                {
                    togStars[i].gameObject.SetActive(true);
                    togStars[i].value = i < _ranking;
                }
                else
                {
                    togStars[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
