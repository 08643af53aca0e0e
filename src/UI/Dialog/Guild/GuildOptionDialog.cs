/*
 * Edits the guild's icon, join policy and required join level. OnEnable copies the guild's current
 * values into private fields. The icon picker, SetJoinType and SetJoinLevel change only those
 * copies and the labels. Nothing reaches the guild until SaveGuildSetting sends all three values
 * together, so reopening the dialog reloads from the guild and drops unsaved edits.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class GuildOptionDialog : MonoBehaviour
    {
        public static GuildOptionDialog instance;

        public UISprite sprIcon;
        public UILabel labJoinType;
        public UILabel labJoinLevel;
        /// <summary>
        /// These initial values are overwritten by IniOptionData on every enable.
        /// </summary>
        private int iconID = 100;
        private int joinLevel = 35;
        /// <summary>
        /// The join policy is held as an int so SetJoinType can step it arithmetically and wrap it.
        /// </summary>
        private int intJoinPolicy;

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
            IniOptionData();
        }

        /// <summary>
        /// IniOptionData
        /// 〈初始化数据〉
        /// </summary>
        private void IniOptionData()
        {
            iconID = Client.Me.Guild.IconID;
            joinLevel = (int)Client.Me.Guild.RequireLevel;
            intJoinPolicy = (int)Client.Me.Guild.JoinPolicy;

            CommonIcon icon = Client.Me.Guild.Icon;
            sprIcon.atlas = UIData.GetUIAtlas(icon.Content.AtlasName);
            sprIcon.spriteName = icon.Content.SpriteName;
            labJoinType.text = GuildCallBackMsg.GetGuildJoinPolicy(Client.Me.Guild.JoinPolicy);
            labJoinLevel.text = Client.Me.Guild.RequireLevel.ToString();
        }

        /// <summary>
        /// SetGuildIcon
        /// 〈设置默认图标〉
        /// </summary>
        public void SetGuildIcon(int _iconID)
        {
            iconID = _iconID;
            // Looks the id up in Client.Icon to get its atlas and sprite. Only the local iconID
            // and the preview change here.
            var data = Client.Icon[iconID];
            sprIcon.atlas = UIData.GetUIAtlas(data.AtlasName);
            sprIcon.spriteName = data.SpriteName;
        }

        #region SetSetting
        /// <summary>
        /// SetJoinType
        /// 〈设置申请类型〉
        /// </summary>
        public void SetJoinType(int _value)
        {
            // Steps by _value and then wraps. A result below zero becomes the number of enum
            // values minus one, and any other undefined result becomes 0. If the enum defined 0, 1
            // and 2, stepping +1 from 2 gives 3, which resets to 0, and stepping -1 from 0 gives
            // -1, which becomes 2.
            intJoinPolicy += _value;
            if (System.Enum.IsDefined(typeof(GuildJoinPolicy), intJoinPolicy))
            {

            }
            else if (intJoinPolicy < 0)
            {
                intJoinPolicy = System.Enum.GetValues(typeof(GuildJoinPolicy)).Length - 1;
            }
            else
            {
                intJoinPolicy = 0;
            }
            labJoinType.text = GuildCallBackMsg.GetGuildJoinPolicy((GuildJoinPolicy)intJoinPolicy);
        }

        /// <summary>
        /// SetJoinLevel
        /// 〈设置加入等级〉
        /// </summary>
        public void SetJoinLevel(int _value)
        {
            joinLevel += _value;
            // The level is clamped to the range 1 through the player max level. For example, 35
            // stepped by -40 gives -5, which becomes 1.
            joinLevel = Mathf.Clamp(joinLevel,
                1, Client.Player.MaxLevel);
            labJoinLevel.text = joinLevel.ToString();
        }
        #endregion

        #region SaveGuildSetting
        /// <summary>
        /// SaveGuildSetting
        /// 〈保存设置〉
        /// </summary>
        public void SaveGuildSetting()
        {
            // Sends the local icon, policy and level together. On OK a tip is shown and
            // CloseDialog is called, and any other state goes to ShowCallBack.
            Client.Me.Guild.ChangeSetting(iconID,
                (GuildJoinPolicy)intJoinPolicy,
                joinLevel,
                (state) =>
                {
                    if (state == GuildOperationState.OK)
                    {
                        DialogRootController.instance.ShowTipDialog("保存公会设置成功");
                        DialogRootController.instance.CloseDialog();
                    }
                    else
                    {
                        GuildCallBackMsg.ShowCallBack(state);
                    }
                });
        }
        #endregion

        /// <summary>
        /// ChangeIconButton
        /// 〈更改或设置 公会图标按钮〉
        /// </summary>
        public void ChangeIconButton()
        {
            // The picker receives the available guild icons, a selection callback and the current
            // iconID. Choosing an icon only updates the local iconID and sprite, then calls
            // CloseDialog.
            UIInfo.ShowSpriteData = Client.Guild.GetAvailableIcons();
            UIInfo.ChangeHeadIconAction = (_iconID) =>
            {
                SetGuildIcon(_iconID);
                DialogRootController.instance.CloseDialog();
            };
            UIInfo.ShowHeadID = iconID;
            DialogRootController.instance.ShowDialog(DialogType.HeadIcon, false);
        }
    }
}
