/*
 * Shows one guide entry as a list row: the icon from its atlas, the name, the description, and a
 * go-to button set up with the entry's target view, arguments and button text. OnSetItemData keeps
 * the GuideData it is given and compares it by reference. A new object and the same object both
 * end in SetItemData, which redraws the row and renames its GameObject to the item index.
 */
using GameClient;

namespace UI
{
    public class GuideListItem : BaseListItem
    {
        public UILabel labName;
        public UILabel labDescribe;
        public UISprite sprItemIcon;
        public TaskGoToButton goToButton;
        public CommonButton button;

        private GuideData data;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);

            if (data != (GuideData)obj)
            {
                data = (GuideData)obj;
                SetItemData();
            }
            else
            {
                RefreshData();
            }
        }

        // 刷新数据
        public override void RefreshData()
        {
            SetItemData();
        }

        // 设置数据
        public void SetItemData()
        {
            sprItemIcon.atlas = UIData.GetUIAtlas(data.Icon.AtlasName);
            sprItemIcon.spriteName = data.Icon.SpriteName;
            labName.text = data.Name;
            this.gameObject.name = itemIndex.ToString();


            labDescribe.text = data.Description;
            goToButton.SetData(data.GotoViewName, data.GotoViewArgs, data.GotoBtnText);
        }
    }
}
