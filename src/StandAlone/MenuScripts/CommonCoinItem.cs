/*
 * Shows an icon from its atlas and sprite name with the amount prefixed by "x", e.g. 50 shows as
 * x50.
 */
namespace UI
{
    using GameClient;
    using UnityEngine;

    public class CommonCoinItem : MonoBehaviour
    {
        public UISprite sprIcon;
        public UILabel labAmount;

        public void SetItemData(CommonIcon _data, int _Amount)
        {
            this.sprIcon.atlas = UIData.GetUIAtlas(_data.Content.AtlasName);
            this.sprIcon.spriteName = _data.Content.SpriteName;
            this.labAmount.text = "x" + _Amount.ToString();
        }
    }
}
