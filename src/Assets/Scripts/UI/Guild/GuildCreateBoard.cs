/*
 * Guild creation form: the player picks an icon, types a name and notice, and submits. On enable
 * it shows the default icon, the gem cost and the required team level. CreateGuildButton cleans
 * and checks the name, word-filters name and notice, asks Client.Guild whether creation is
 * allowed, then confirms with the player, sends CreateGuild, fetches the new guild's info and
 * opens the guild menu. Every failing state is reported through GuildCallBackMsg.ShowCallBack. The
 * static instance is how the two button scripts reach this board.
 */
using System;
using GameClient;
using UnityEngine;

namespace UI
{
    public class GuildCreateBoard : MonoBehaviour
    {
        public static GuildCreateBoard instance;

        /// <summary>
        /// 输入框UIWidget缩放
        /// </summary>
        public UIWidget widInput;
        /// <summary>
        /// 公会图标
        /// </summary>
        public UISprite sprIcon;

        public UISprite sprCoinIcon;

        public UILabel labCost;

        public UILabel labDescribe;

        public UILabel labInput;

        public UILabel labInit;

        public UIInput inputName;
        public UIInput inputNotice;

        /// <summary>
        /// 玩家输入的公会名字
        /// </summary>
        private string guildName = string.Empty;

        /// <summary>
        /// Icon ID sent with the create request; 100 only until IniData loads the default, and the
        /// icon picker changes it.
        /// </summary>
        private int iconID = 100;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            IniData();
        }

        void OnDisable()
        {
        }

        /// <summary>
        /// 设置公会图标
        /// </summary>
        /// <param name="_iconID"></param>
        public void SetGuildIcon(int _iconID)
        {
            iconID = _iconID;
            var icon = Client.Icon[iconID];
            sprIcon.atlas = UIData.GetUIAtlas(icon.AtlasName);
            sprIcon.spriteName = icon.SpriteName;
        }

        public void OnSubmit()
        {
        }

        /// <summary>
        /// 图标更改
        /// </summary>
        public void ChangeIconButton()
        {
            // The head-icon dialog reads its choices, callback and current selection from shared
            // UIInfo fields, so they are set before it opens; picking an icon updates this board
            // and closes the dialog.
            UIInfo.ShowSpriteData = Client.Guild.GetAvailableIcons();
            UIInfo.ChangeHeadIconAction = (_iconID) =>
            {
                SetGuildIcon(_iconID);
                DialogRootController.instance.CloseDialog();
            };
            UIInfo.ShowHeadID = iconID;
            DialogRootController.instance.ShowDialog(DialogType.HeadIcon, false);
        }

        /// <summary>
        /// 创建公会
        /// </summary>
        public void CreateGuildButton()
        {
            bool isFiltered = false;
            // Spaces and special characters are removed and written back into the input, so the
            // player sees the name that will be sent.
            inputName.value = inputName.value.Replace(" ", String.Empty);
            inputName.value = UIInputRegex.IgnoreSpecialCharacters(inputName.value);
            // Length is checked after cleanup, so "ab cd" counts as 4 characters.
            if (inputName.value.Length > 8)
            {
                DialogRootController.instance.ShowTipDialog("公会名字长度不能超过" + 8 + "个字符哦");
                return;
            }
            guildName = inputName.value;
            // Only the flag is used; the filtered text is thrown away.
            Client.Words.Filter(guildName, out isFiltered);
            if (isFiltered)
            {
                DialogRootController.instance.ShowTipDialog("您输入的名字中包含敏感字符，请检查");
                return;
            }

            Client.Words.Filter(inputNotice.value, out isFiltered);
            if (isFiltered)
            {
                DialogRootController.instance.ShowTipDialog("您输入的公会公告中包含敏感字符，请检查");
                return;
            }

            // Checked after cleanup, so a name made only of spaces is rejected here.
            if (guildName == string.Empty)
            {
                DialogRootController.instance.ShowTipDialog("请输入公会名称");
                return;
            }
            
            // If this state is not OK it is shown and the confirmation never opens.
            GuildOperationState state = Client.Guild.GetCreateGuildState();

            if (state == GuildOperationState.OK)
            {
                DialogRootController.instance.ShowDialog(DialogType.Notice, "公会创建后，你将自动成为会长。是否确认创建公会？", () =>
                {
                    DialogRootController.instance.CloseDialog();
                    Client.Guild.CreateGuild(guildName, iconID, inputNotice.value, (_state) => {
                        if (_state == GuildOperationState.OK)
                        {
                            // The guild menu opens only after GetMyGuildInfo reports OK;
                            // GuildBoard sends the player back to the main menu whenever
                            // Client.Me.Guild is null.
                            Client.Guild.GetMyGuildInfo((state1) =>
                            {
                                if (state1 == GuildOperationState.OK)
                                {
                                    DialogRootController.instance.ShowTipDialog("公会创建成功");
                                    MenuRootController.instance.ShowMenu(MenuType.Guild, true, 1);
                                }
                                else
                                {
                                    GuildCallBackMsg.ShowCallBack(state1);
                                }
                            });
                        }
                        else
                        {
                            GuildCallBackMsg.ShowCallBack(_state);
                        }
                    });
                }, null);
                }
            else
            {
                GuildCallBackMsg.ShowCallBack(state);
            }
        }

        private void IniData()
        {
            // Resets the icon to the default each time the form opens, overwriting any earlier
            // choice.
            SetGuildIcon(Client.Guild.DefaultIconID);
            labCost.text = Client.Guild.CreateGuildGemCost.ToString();
            labDescribe.text = "（创建公会需要团队等级达到" + Client.Guild.CreateGuildRequireLevel + "级）";
        }

        private void LateUpdate()
        {
        }
    }
}
