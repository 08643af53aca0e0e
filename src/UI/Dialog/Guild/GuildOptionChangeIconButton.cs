/*
 * Forwards a click to GuildOptionDialog.ChangeIconButton through the static instance that dialog
 * sets in Awake, which opens the guild icon picker.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class GuildOptionChangeIconButton : MonoBehaviour
    {

        #region OnClick
        /// <summary>
        /// OnClick
        /// 〈跳转到更换或修改公会图标〉
        /// </summary>
        void OnClick()
        {
            GuildOptionDialog.instance.ChangeIconButton();
        }
        #endregion
    }
}
