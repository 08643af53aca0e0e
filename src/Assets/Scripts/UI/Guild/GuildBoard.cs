/*
 * Shows the current player's guild: icon, name, ID, member count, notice, level and experience,
 * plus a scrolling member list. When enabled it refreshes from Client.Me.Guild, or, if the player
 * has no guild, sends them back to the main menu with a tip. While enabled it listens to the main
 * controller's OnShow and OnBack events. OnShow saves the scroll bar position when another screen
 * opens from the guild menu, and OnBack refreshes the board and restores that position on return.
 * The static ins lets other screens, such as the donation dialog, call UpdateGuildData after
 * changing the guild.
 */
using GameClient;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class GuildBoard : MonoBehaviour
    {
        /// <summary>
        /// 成员名单
        /// </summary>
        public AdvenceListContent scrollContent;
        /// <summary>
        /// 公会图标
        /// </summary>
        public UISprite sprIcon;
        /// <summary>
        /// 公会名称
        /// </summary>
        public UILabel labName;
        /// <summary>
        /// 公会ID;
        /// </summary>
        public UILabel labID;
        /// <summary>
        /// 人数
        /// </summary>
        public UILabel labAmount;
        /// <summary>
        /// 公告
        /// </summary>
        public UILabel labNotice;
        /// <summary>
        /// 经验条
        /// </summary>
        public UIProgressBar proExp;
        /// <summary>
        /// 经验等级
        /// </summary>
        public UILabel labLevel;
        /// <summary>
        /// 经验数值
        /// </summary>
        public UILabel labExp;

        /// <summary>
        /// Scroll bar whose value OnShow saves in barValue and OnBack puts back.
        /// </summary>
        public UIProgressBar bar;

        private GuildInfo info = null;
        private bool isUpdate = false; //是否请求更新数据
        /// <summary>
        /// Passed as the second argument of scrollContent.setData; OnBack sets it to false before
        /// refreshing.
        /// </summary>
        private bool isIEnum = false;

        /// <summary>
        /// Scroll position saved when the player leaves the guild menu for another screen.
        /// </summary>
        private float barValue;
        /// <summary>
        /// Set in Awake to the most recently awakened board; DonateInfo calls UpdateGuildData
        /// through it after a donation.
        /// </summary>
        public static GuildBoard ins;

        public void Awake()
        {
            ins = this;
        }

        void OnEnable()
        {
            if (Client.Me.Guild != null)
            {
                UpdateGuildData();
            }
            else
            {
                // The return to the main menu is deferred through Invoke, not done inside
                // OnEnable; Invoke finds the method by name, so renaming BackToMain breaks it
                // silently.
                Invoke("BackToMain", 0.01f);
            }

            // Paired with the removals in OnDisable; otherwise a hidden board would keep reacting
            // to menu changes.
            MainNGUIController.Instance.OnBack += OnBack;
            MainNGUIController.Instance.OnShow += OnShow;
        }

        void BackToMain()
        {
            MainNGUIController.Instance.BackTo(MenuType.Main);
            DialogRootController.instance.ShowTipDialog("你已不在公会中");
        }

        void OnDisable()
        {
            MainNGUIController.Instance.OnBack -= OnBack;
            MainNGUIController.Instance.OnShow -= OnShow;

            scrollContent.ClearData();
        }

        /// <summary>
        /// 返回事件
        /// </summary>
        private void OnBack(MainNGUIType last, MainNGUIType now)
        {
            // Reacts only when the player comes back to the guild menu itself with no dialog open,
            // for example after closing a sub-screen.
            if (last.menu == MenuType.Guild && now.menu == MenuType.Guild && now.dialog == DialogType.None)
            {
                isIEnum = false;
                if (Client.Me.Guild == null)
                {
                    Invoke("BackToMain", 0.01f);
                    return;
                }
                UpdateGuildData();
                // Restored after the refresh, so the list does not stay at the position a rebuilt
                // list would start at.
                bar.value = barValue;
            }
        }

        /// <summary>
        /// 新界面打开事件
        /// </summary>
        private void OnShow(MainNGUIType last, MainNGUIType now)
        {
            // Saves the position only when the screen being left is the guild menu.
            if (last.menu == MenuType.Guild)
            {
                barValue = bar.value;
            }
        }

        public void UpdateGuildData()
        {
            SetData(Client.Me.Guild);
        }

        private void SetData(GuildInfo _info)
        {
            info = _info;

            var icon = info.Icon;

            sprIcon.atlas = UIData.GetUIAtlas(icon.Content.AtlasName);
            sprIcon.spriteName = icon.Content.SpriteName;
            labName.text = info.Name;
            labID.text = info.ID.ToString();
            // Fills the bar with the share of this level's experience, e.g. 30 of 120 gives 0.25.
            proExp.value = (float)info.Level.NowLevelExp / info.Level.NowLevelMaxExp;
            labLevel.text = info.Level + "级公会";
            labExp.text = info.Level.NowLevelExp + "/" + info.Level.NowLevelMaxExp;
            labAmount.text = info.CurrentMembers.ToString() + "/" + info.MembersLimit.ToString();
            labNotice.text = info.Notice;

            // The member list is filled a moment later by name; SetListData reads the info field
            // set above, so SetData must run first.
            Invoke("SetListData", 0.01f);
        }

        private void SetListData()
        {
            var list = info.GetMemberList();
            // Members are copied into a List<object> because setData takes plain objects.
            List<object> objs = new List<object>();
            for (int i = 0; i < list.Count; i++)
            {
                objs.Add(list[i]);
            }
            scrollContent.setData(objs, isIEnum);
        }
    }
}
