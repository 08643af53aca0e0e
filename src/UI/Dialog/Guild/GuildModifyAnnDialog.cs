/*
 * Edits the guild announcement. On enable, the input is loaded with the guild's current notice.
 * SaveGuildNotice removes spaces, stops if the word filter flags the text, and otherwise sends the
 * text to the guild. GuildNoticeSaveButton reaches this dialog through the static instance set in
 * Awake, so the save click needs this dialog to have been awakened first.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class GuildModifyAnnDialog : MonoBehaviour
    {

        public static GuildModifyAnnDialog instance;

        public UIWidget widInput;
        public UILabel labInput;
        public UILabel labInit;
        public int limit = 77;
        public UIInput inputNotice;
        private string strNotice = string.Empty;

        /// <summary>
        /// Awake
        /// 〈初始化实例〉
        /// </summary>
        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            IniNoticeData();
        }
        void OnDisable()
        {
        }

        void LateUpdate()
        {
        }

        /// <summary>
        /// IniNoticeData
        /// 〈初始化数据〉
        /// </summary>
        private void IniNoticeData()
        {
            strNotice = Client.Me.Guild.Notice;
            inputNotice.value = strNotice;
        }

        #region SaveGuildNotice
        /// <summary>
        /// SaveGuildNotice
        /// 〈保存公会公告设置〉
        /// </summary>
        public void SaveGuildNotice()
        {
            bool maybeSensitive = false;
            // Only the plain space character is removed, and the result is written back to the
            // input so the field shows exactly what will be saved. For example, "a b c" becomes
            // "abc".
            inputNotice.value = inputNotice.value.Replace(" ", string.Empty);
            strNotice = inputNotice.value;
            // Only the maybeSensitive flag is used from the filter. When it is set, the method
            // returns before any request is made.
            Client.Words.Filter(strNotice, out maybeSensitive);
            if (maybeSensitive)
            {
                DialogRootController.instance.ShowTipDialog("您输入的文字中包含敏感字符，请检查");
                return;
            }
            Client.Me.Guild.ChangeNotice(strNotice, (state) =>
            {
                if (state == GuildOperationState.OK)
                {
                    DialogRootController.instance.ShowTipDialog("公告修改成功");
                    // On success the UI goes back to the guild menu, with GuildManage in the first
                    // dialog slot and None in the rest.
                    MainNGUIController.Instance.UIBackTo(new MainNGUIType(MenuType.Guild, DialogType.GuildManage, DialogType.None, DialogType.None, DialogType.None, DialogType.None));
                }
                else
                {
                    GuildCallBackMsg.ShowCallBack(state);
                }
            });
        }
        #endregion
    }
}
