/*
 * Fills an enemy portrait from an EnemyDef. The icon and frame sprites come from the def's
 * HeroIcon, a boss gets its marker and a 1.1 scale, and the icon's rank sets how many stars are
 * shown, centred under the icon. Pressing stores the def and position in UIInfo and opens the hero
 * tip dialog; releasing calls CloseDialog.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class EnemyItemIcon : MonoBehaviour
    {
        public UISprite sprIcon;
        public UISprite sprFrame;
        public UISprite[] sprStars;
        public GameObject isBoss;

        public Transform infoPos;

        EnemyDef data;
        
        private void OnPress(bool isButtonDown)
        {
            if (isButtonDown)//按下按键
            {
                UIInfo.ShowTipInfoPos = infoPos;
                UIInfo.ShowTipEnemyDef = data;
                DialogRootController.instance.ShowDialog(DialogType.HeroInfoTip, false);

            }
            else//抬起按键
            {
                DialogRootController.instance.CloseDialog();
            }
        }

        public void SetEnemyIconData(EnemyDef _data)
        {
            data = _data;

            HeroIcon icon = _data.GetIcon();
            sprIcon.atlas = UIData.GetUIAtlas(icon.Content.AtlasName);
            sprIcon.spriteName = icon.Content.SpriteName;
            sprFrame.atlas = UIData.GetUIAtlas(icon.Frame.AtlasName);
            sprFrame.spriteName = icon.Frame.SpriteName;
            isBoss.SetActive(data.IsBoss);
            if (data.IsBoss)
                transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

            // Rank is cast to int and used as the number of stars.
            StarLayout((int)icon.Rank);
        }

        /// <summary>
        /// 星星布局
        /// </summary>
        /// <param name="_count"></param>
        void StarLayout(int _count)
        {
            for (int i = 0; i < sprStars.Length; i++)
            {
                if (i < _count)
                {
                    sprStars[i].gameObject.SetActive(true);
                    // Stars are centred on x = 0 using each star's width. With three stars 20
                    // wide, the positions are -20, 0 and 20. Stars beyond the count are hidden,
                    // and a count above the array length shows every star.
                    sprStars[i].transform.localPosition = new Vector3(-((_count - 1) * sprStars[i].width / 2) + i * sprStars[i].width, sprStars[i].transform.localPosition.y, sprStars[i].transform.localPosition.z);
                }
                else
                {
                    sprStars[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
