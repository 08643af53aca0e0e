/*
 * Shows the hero chosen for enchanting, or a placeholder background and a choose prompt when no
 * hero is set; clicking it asks the enchant board to open hero selection.
 */
using UnityEngine;

namespace UI
{
    public class EnchantHeroIcon : MonoBehaviour
    {
        /// <summary>
        /// Holds the last instance that ran Awake; other code reaches the icon through it.
        /// </summary>
        public static EnchantHeroIcon instance;

        public CommonHeroIcon heroIcon;
        public UILabel labName;
        public UILabel labButton;
        public UISprite sprBK;

        private void Awake()
        {
            instance = this;
        }

        private void OnClick()
        {
            EnchantBoard.instance.ChooseHeroButton();
        }

        public void SetHeroInfo(GameClient.HeroInfo _info)
        {
            // With no hero the icon is hidden, and labName keeps its previous text.
            if (_info == null)
            {
                labButton.text = "选择英雄";
                sprBK.gameObject.SetActive(true);
                heroIcon.gameObject.SetActive(false);
            }
            else
            {
                labName.text = _info.Data.Name + _info.GetIcon().RatingSuffix;
                heroIcon.SetData(_info);
                labButton.text = "切换英雄";
                sprBK.gameObject.SetActive(false);
                heroIcon.gameObject.SetActive(true);
            }
        }
    }
}
