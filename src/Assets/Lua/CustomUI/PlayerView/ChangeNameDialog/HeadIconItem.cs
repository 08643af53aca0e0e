/*
 * One cell in the head-icon list: it draws a sprite from its SpriteData and shows a selected tag
 * when that ID equals UIInfo.ShowHeadID; clicking hands the ID to UIInfo.ChangeHeadIconAction.
 */
using UnityEngine;
using GameClient;
using UI;

namespace UI
{
    public class HeadIconItem : BaseListItem
    {
        public UISprite sprIcon;
        public GameObject goSelectedTag;

        private SpriteData data;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // A new data object is stored and drawn; the same object reached again goes through
            // RefreshData, which redraws it too.
            if (data != (SpriteData)obj)
            {
                data = (SpriteData)obj;
                SetIconData(data);
            }
            else
                RefreshData();
        }

        public override void OnStopedList()
        {
            // 回收
            base.OnStopedList();
        }

        public override void RefreshData()
        {
            base.RefreshData();
            SetIconData(data);
        }

        private void SetIconData(SpriteData data)
        {
            sprIcon.atlas = UIData.GetUIAtlas(data.AtlasName);
            sprIcon.spriteName = data.SpriteName;
            if (data.ID == UIInfo.ShowHeadID)
            {
                // activeSelf is checked first, so SetActive runs only when the tag state actually
                // changes.
                if (!goSelectedTag.activeSelf)
                    goSelectedTag.SetActive(true);
            }
            else
            {
                if (goSelectedTag.activeSelf)
                    goSelectedTag.SetActive(false);
            }
        }

        public void OnClick()
        {
            UIInfo.ChangeHeadIconAction(data.ID);
        }
    }
}
