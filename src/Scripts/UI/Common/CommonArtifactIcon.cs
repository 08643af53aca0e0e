/*
 * Fills an artifact icon from an ArtifactInfo. With an info it sets the icon sprite, the rating
 * frame, the level with a "Lv." prefix and the battle point, skipping each optional widget that is
 * unassigned. A null info only hides the icon sprite.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 神器图标：图片、品级边框、等级、战力
    /// </summary>
    public class CommonArtifactIcon : MonoBehaviour
    {
        public UISprite sprIcon;
        public UISprite sprFrame;
        public UILabel labLevel;
        public UILabel labPower;

        /// <summary>
        /// 当前神器
        /// </summary>
        [System.NonSerialized]
        public ArtifactInfo info;

        public void SetData(ArtifactInfo _info)
        {
            info = _info;
            // For a null info, the frame and labels keep whatever they showed before.
            sprIcon.gameObject.SetActive(info != null);
            if (info == null)
            {
                return;
            }
            sprIcon.atlas = UIData.GetUIAtlas(info.Data.Icon.AtlasName);
            sprIcon.spriteName = info.Data.Icon.SpriteName;
            if (sprFrame != null)
            {
                sprFrame.atlas = UIData.GetUIAtlas(info.Data.Rating.Frame.AtlasName);
                sprFrame.spriteName = info.Data.Rating.Frame.SpriteName;
            }
            if (labLevel != null)
            {
                labLevel.text = "Lv." + info.Level;
            }
            if (labPower != null)
            {
                labPower.text = info.GetBattlePoint().ToString();
            }
        }
    }
}
