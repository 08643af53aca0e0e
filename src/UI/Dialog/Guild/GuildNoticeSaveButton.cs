/*
 * Forwards a click to GuildModifyAnnDialog.SaveGuildNotice through that dialog's static instance.
 */
using UnityEngine;

namespace UI
{
    public class GuildNoticeSaveButton : MonoBehaviour
    {
        #region Method
        void OnClick()
        {
            GuildModifyAnnDialog.instance.SaveGuildNotice();
        }
        #endregion
    }
}
