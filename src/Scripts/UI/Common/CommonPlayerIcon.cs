/*
 * Fills a player badge from a PlayerInfo. The avatar sprite and frame come from the player's
 * Avatar when those sprites exist. The nickname and level go to the labels when those are
 * assigned. A missing sprite leaves the previous image in place.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 玩家头像：头像、头像框、昵称、等级
    /// </summary>
    public class CommonPlayerIcon : MonoBehaviour
    {
        public UISprite sprAvatar;
        public UISprite sprFrame;
        public UILabel labName;
        public UILabel labLevel;

        /// <summary>
        /// 当前玩家
        /// </summary>
        [System.NonSerialized]
        public PlayerInfo info;

        public virtual void SetData(PlayerInfo _info)
        {
            info = _info;
            // sprAvatar is always used, while the frame and labels are optional. info must not be
            // null.
            if (info.Avatar.Content != null)
            {
                sprAvatar.atlas = UIData.GetUIAtlas(info.Avatar.Content.AtlasName);
                sprAvatar.spriteName = info.Avatar.Content.SpriteName;
            }
            if (sprFrame != null && info.Avatar.Frame != null)
            {
                sprFrame.atlas = UIData.GetUIAtlas(info.Avatar.Frame.AtlasName);
                sprFrame.spriteName = info.Avatar.Frame.SpriteName;
            }
            if (labName != null)
            {
                labName.text = info.Nickname;
            }
            if (labLevel != null)
            {
                // The level goes through an int cast before formatting.
                labLevel.text = ((int)info.Level).ToString();
            }
        }
    }
}
