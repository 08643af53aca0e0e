/*
 * Renders one giftable artifact as a row in the gift dialog's artifact list and keeps the
 * selection highlight in step with the dialog. Each row subscribes its Check handler to
 * SendGiftDialog.instance.CheckArtifact when it is given data, and unsubscribes when it is
 * disabled. A click passes the row's ArtifactInfo to SendGiftDialog.SetArtifactInfo and then
 * raises CheckArtifact, so each subscribed row shows its selected marker only if it is the clicked
 * one. SendGiftDialog.instance must already be set, since every handler here dereferences it.
 */
namespace UI
{
    using GameClient;
    using System;
    using UnityEngine;

    public class SendArtifactItem : BaseListItem
    {
        private ArtifactInfo info = null;//保存神器信息
        public UISprite icon;//神器头像
        public UISprite border;//神器边框
        public UISprite rating;//神器品质图标
        public UILabel level;//神器等级
        public GameObject selected;//选中图标

        /// <summary>
        /// 设置数据方法
        /// </summary>
        /// <param name="index">条目索引</param>
        /// <param name="obj">传入的数据</param>
        public override void OnSetItemData(int index, object obj)
        {
            // Removing before adding keeps the row subscribed once, because list rows get
            // OnSetItemData again on every rebind; removing a handler that is not subscribed does
            // nothing.
            SendGiftDialog.instance.CheckArtifact -= new Action<SendArtifactItem>(this.Check);
            SendGiftDialog.instance.CheckArtifact += new Action<SendArtifactItem>(this.Check);
            base.OnSetItemData(index, obj);                           //执行基类处理
            // A different object is stored before redrawing. An obj that is not an ArtifactInfo
            // becomes null through the as cast, and RefreshData then leaves the widgets as they
            // were.
            if ((object)this.info != obj)                            //如果存储数据不是传入数据
            {
                this.info = obj as ArtifactInfo;                     //存储传入数据
                this.RefreshData();                                  //执行刷新界面数据方法
            }
            else
            {
                this.RefreshData();                                  //执行刷新界面数据方法
            }
        }

        /// <summary>
        /// 屏蔽条目
        /// </summary>
        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        /// <summary>
        /// 刷新界面数据
        /// </summary>
        public override void RefreshData()
        {
            base.RefreshData();                                                                                                          //执行基类处理
            if (this.info != null)                                                                                                       //如果传入数据不为空
            {
                this.icon.atlas = UIData.GetUIAtlas(this.info.Data.Icon.AtlasName);                                                      //从神器数据中获取神器头像数据
                this.icon.spriteName = this.info.Data.Icon.SpriteName;                                                                   //从神器数据中获取神器头像数据
                this.icon.type = UIBasicSprite.Type.Simple;                                                                              //设置图片类型
                this.border.atlas = UIData.GetUIAtlas(this.info.Data.Rating.Frame.AtlasName);                                            //从神器品质信息中获取神器边框图片数据
                this.border.spriteName = this.info.Data.Rating.Frame.SpriteName;                                                         //从神器品质信息中获取神器边框图片数据
                this.border.type = UIBasicSprite.Type.Simple;                                                                            //设置图片类型
                // The rating icon always comes from the atlas named UI Atlas, with its sprite name
                // looked up from the rating name, while the icon and frame use atlases named in
                // the artifact data.
                this.rating.atlas = UIData.GetUIAtlas("UI Atlas");                                                                       //从神器品质信息中获取神器品质图片数据
                this.rating.spriteName = ModArtifact.GetRatingIcon(this.info.Data.Rating.Name);                                          //从神器品质信息中获取神器品质图片数据
                this.level.text = "Lv." + this.info.Level;                                                                               //设置神器等级
            }
        }

        /// <summary>
        /// 物体失效方法
        /// </summary>
        private void OnDisable()
        {
            // Unsubscribing stops an inactive row from reacting to later selections, and clearing
            // the marker means a row shown again starts unselected until it is clicked.
            SendGiftDialog.instance.CheckArtifact -= new Action<SendArtifactItem>(this.Check);
            this.selected.gameObject.SetActive(false);
        }

        /// <summary>
        /// 检查选择项
        /// </summary>
        /// <param name="go">被选中的条目</param>
        private void Check(SendArtifactItem go)
        {
            // Every subscribed row receives the same sender, so only the sender's marker ends up
            // shown.
            if (go == this)                                         //如果消息发送者是自己
            {
                this.selected.gameObject.SetActive(true);           //选中框图片激活
            }
            else
            {
                this.selected.gameObject.SetActive(false);          //选中框图片失效
            }
        }

        /// <summary>
        /// 点击方法
        /// </summary>
        public void OnClick()
        {
            // The dialog's detail panel is filled before the broadcast, so the panel and the
            // highlight both reflect this row; the null check skips the broadcast when no handler
            // is attached.
            SendGiftDialog.instance.SetArtifactInfo(info);                //初始化赠送界面中的神器展示界面，初始化数据
            if (SendGiftDialog.instance.CheckArtifact != null)            //如果赠送界面中的神器展示事件不为空
            {
                SendGiftDialog.instance.CheckArtifact(this);              //执行信息处理
            }
        }
    }
}
