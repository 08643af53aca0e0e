/*
 * Guild donation dialog. The header repeats the guild summary and shows today's donations against
 * the daily limit, and each DonateInfo row shows one donation option for the guild's current
 * level. A row's DonateClick checks the daily limit and the player's stock of the cost item, then
 * calls Info.Donate. On success it refreshes this dialog and GuildBoard through their static
 * instances and opens the reward dialog with the returned items, so both objects must have run
 * Awake.
 */
using GameClient ;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;


namespace UI
{
    [Hotfix]
    public class DonateInfo : MonoBehaviour
    {
        public List <GuildDonateItem>Items;
        public UILabel Cost;
        /// <summary>
        /// Option number passed to Info.Donate; updateInfo sets it to the row position plus one, so
        /// the first row is 1.
        /// </summary>
        public int Index = 0;
        GuildInfo Info;
        GuildDonate data;
        public void UpdateInfo( GuildInfo info,int index , GuildDonate data)
        {
            Index = index;
            Info = info;
            this.data = data;
            List<ItemInfo> list = data.items;
            for (int i = 0 ; i < list.Count ; i++)
            {
                // Items needs at least as many slots as data.items has entries; slot i shows item
                // i.
                Items[i].UpdateInfo(list[i]);
            }
            this.Cost.text = data.cost.Amount.ToString();
        }
        public void DonateClick()
        {
            // Stops at the daily limit, e.g. 3 donations today against a limit of 3.
            if (Info.TodayDonateTimes >= Client.Guild.GetTodayDonateTime())
            {
                DialogRootController.instance.ShowTipDialog("公会捐赠已达上限");
                return;
            }
            // Compares the player's count of the cost item with the cost amount truncated to an
            // int.
            if (data.cost.Data.NowAmount < (int)data.cost.Amount)
            {
                DialogRootController.instance.ShowTipDialog(data.cost.Data.Name + "数量不足");
                return;
            }
            Info.Donate(Index, data, (state, list) =>
            {
                if (state == GuildOperationState.OK)
                {
                    //捐赠获得奖励             
                    if (state == GuildOperationState.OK)
                    {
                        // Both screens are refreshed before the reward dialog opens, and the
                        // reward list and title are set in UIInfo first because that dialog reads
                        // them.
                        GuildDonateDialog.Ins.updateInfo();
                        GuildBoard.ins.UpdateGuildData();
                        UIInfo.ShowRewardItemInfoList = list;
                        UIInfo.GetItemDialogTitle = "恭喜获得";
                        DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
                    }
                }
                else
                {
                    GuildCallBackMsg.ShowCallBack(state);
                }
            });
        }
    } 

    public class GuildDonateDialog : MonoBehaviour
    {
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

        public UILabel labTime;

        public List<DonateInfo> DonateInfos;

        public static GuildDonateDialog Ins;

        public void Awake()
        {
            Ins = this;
        }
        public void OnEnable()
        {
            updateInfo();
        }
        public void updateInfo()
        {
            var info = Client.Me.Guild;
            var icon = info.Icon;

            sprIcon.atlas = UIData.GetUIAtlas(icon.Content.AtlasName);
            sprIcon.spriteName = icon.Content.SpriteName;
            labName.text = info.Name;
            labID.text = info.ID.ToString();
            proExp.value = (float)info.Level.NowLevelExp / info.Level.NowLevelMaxExp;
            labLevel.text = info.Level + "级公会";
            labExp.text = info.Level.NowLevelExp + "/" + info.Level.NowLevelMaxExp;
            labAmount.text = info.CurrentMembers.ToString() + "/" + info.MembersLimit.ToString();
            labNotice.text = info.Notice;
            // Shown as donations today over the daily limit, e.g. "1/3".
            labTime.text = info.TodayDonateTimes + "/" + Client.Guild.GetTodayDonateTime();

            // Donation options come from the level table, indexed by the guild level cast to int.
            GuildLevelData data = Client.Guild.Levels[(int)info.Level];
            for (int i = 0; i < data.GuildDonates.Count; i++)
            {
                if (i < DonateInfos.Count)
                {
                    // Loops i from 0 to GuildDonates.Count - 1 and reads key i+1; options without
                    // a row are skipped, so with 3 options and 2 rows, option 3 is not shown.
                    DonateInfos[i].UpdateInfo(info, i+1, data.GuildDonates[i+1]);
                }
            }
        }
    }
}
