/*
 * List entry showing one hero's icon, level and rank stars. The list feeds it a HeroInfo through
 * OnSetItemData. Clicking it makes that hero the shown hero on the character board. Its toggle is
 * turned on when enabled or started while bound to the shown hero, and cleared when disabled.
 */
using GameClient;
using UnityEngine;
using XLua;

namespace UI
{
    public class HeroIconItem : BaseListItem
    {
        private HeroInfo data;
        public UISprite heroIcon;
        public UILabel heroLevel;
        public UIToggle togHero;
        public UISprite[] stars;


        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // This is a reference comparison. A new hero object is redrawn, and the same object
            // goes through RefreshData, which also redraws it after the base refresh.
            if (data != (HeroInfo)obj)
            {
                data = (HeroInfo)obj;
                SetIconData(data);
            }
            else
            {
                RefreshData();
            }
            
        }

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        public override void RefreshData()
        {
            base.RefreshData();
            SetIconData(data);
            
        }
        private void OnEnable()
        {           
            if (data == UIInfo.ShowHeroInfo)
            {
                togHero.value = true;
            }
        }

        private void Start()
        {
            if (data == UIInfo.ShowHeroInfo)
            {
                togHero.value = true;
            }
        }

        private void OnDisable()
        {
            // Clearing the toggle on disable stops a reused entry from keeping a selection that
            // belonged to another hero.
            togHero.value = false;
        }

        void OnClick()
        {
            // The board is updated before UIInfo.ShowHeroInfo is replaced.
            CharacterBoard.instance.SetInfo(data);
            UIInfo.ShowHeroInfo = data;
        }

        void SetIconData(HeroInfo _data)
        {
            heroIcon.atlas = UIData.GetUIAtlas(_data.Data.Icon.Content.AtlasName);
            heroIcon.spriteName = _data.Data.Icon.Content.SpriteName;
            heroLevel.text = _data.Level.ToString();

            StarLayout((int)_data.Rank);
        }

        void StarLayout(int _count)
        {
            // A rank above the star count returns early and leaves the stars as they were.
            if(_count > stars.Length)
            {
                return;
            }
            for (int i = 0; i < stars.Length; i++)
            {
                // Because of i <= _count, rank + 1 stars show, centered on zero. Rank 2 places
                // three stars at -1, 0 and 1 star widths; rank 3 places four stars at -1.5, -0.5,
                // 0.5 and 1.5 widths.
                if (i <= _count)
                {
                    stars[i].gameObject.SetActive(true);
                    stars[i].transform.localPosition = new Vector3((i - _count / 2f) * stars[i].width, stars[i].transform.localPosition.y, stars[i].transform.localPosition.z);

                }
                else
                {
                    stars[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
