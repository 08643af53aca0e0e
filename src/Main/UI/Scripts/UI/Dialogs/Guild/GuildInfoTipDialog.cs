/*
 * Fills the guild detail popup from UIInfo.ShowGuildInfo every time it is enabled, so the caller
 * must set that field before showing the dialog. A null value logs an error and leaves the labels
 * as they were.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class GuildInfoTipDialog : MonoBehaviour
    {
        public UISprite spricon;
        public UILabel labName;
        public UILabel labID;
        public UILabel labRanking;
        public UILabel labCount;
        public UILabel labTip;

        void OnEnable()
        {
            SetData(UIInfo.ShowGuildInfo);
        }

        void SetData(GuildInfo _info)
        {
            if (_info == null)
            {
                Debug.LogError("GuildInfo is null.");
                return;
            }

            spricon.atlas = UIData.GetUIAtlas(_info.Icon.Content.AtlasName);
            spricon.spriteName = _info.Icon.Content.SpriteName;
            labName.text =_info.Name;
            labID.text = "ID：" + _info.ID;
            labRanking.text = _info.Ranking.ToString();
            // The member count is shown as current/limit, for example "12/30".
            labCount.text = _info.CurrentMembers + "/" + _info.MembersLimit;
            labTip.text = _info.Notice;
        }
    }
}
