/*
 * Shows the player's friend list with a friend count and offers bulk stamina actions. While
 * enabled it listens for five friend events. Adding or deleting a friend rebuilds the list and
 * keeps the scroll position, while stamina and gift events only redraw the existing rows.
 * Returning from the GetGift dialog to the Friend menu also redraws. The list field caches the
 * friends fetched by the last SetData call, and AllSendButton and AllGetButton work from that
 * cache, sending one request per friend and attaching a callback only to the last request.
 */
namespace UI
{
    using GameClient;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class MyFriendWindow : MonoBehaviour
    {
        /// <summary>
        /// Replaced on each SetData; the bulk buttons read this snapshot and do not fetch the list
        /// again.
        /// </summary>
        private List<FriendInfo> list = new List<FriendInfo>();                                                   //用于存储好友列表数据
        public AdvenceListContent friendList;                                                       //用于显示好友列表
        public UIScrollView scroll;                                                                            //用于存储滚动视图
        public UILabel labCount;                                                                                //用于存储标签
        public CommonButton butAllGet;                                                                     //用于存储领取按钮
        public CommonButton butAllSend;                                                                    //用于存储赠送按钮

        /// <summary>
        /// 添加事件监听器
        /// </summary>
        private void OnEnable()
        {
            this.SetData(true);                                                                                    //设置数据
            // All five events go to OnFriendChange, which branches on the event type.
            Client.EventMgr.AddListener(EventEnum.Friend_OnDelete, new Action<EventEnum, object[]>(this.OnFriendChange));                               //添加删除好友事件监听器
            Client.EventMgr.AddListener(EventEnum.Friend_OnNewFriend, new Action<EventEnum, object[]>(this.OnFriendChange));                          //添加新好友事件监听器
            Client.EventMgr.AddListener(EventEnum.Friend_OnReceiveSta, new Action<EventEnum, object[]>(this.OnFriendChange));                        //添加领取体力事件监听器
            Client.EventMgr.AddListener(EventEnum.Friend_OnReceiveGift, new Action<EventEnum, object[]>(this.OnFriendChange));                        //添加接受礼物事件监听器
            Client.EventMgr.AddListener(EventEnum.Friend_OnGiftGet, new Action<EventEnum, object[]>(this.OnFriendChange));                        //添加获取礼物事件监听器
            MainNGUIController.Instance.OnBack += new MainNGUIController.OnChangeMenu(this.DoDialogBack);        //添加回调
        }

        /// <summary>
        /// 移除事件监听器
        /// </summary>
        private void OnDisable()
        {
            // Each removal uses a new delegate instance; this still removes the handler because
            // delegates compare equal when their target and method match.
            Client.EventMgr.RemoveListener(EventEnum.Friend_OnDelete, new Action<EventEnum, object[]>(this.OnFriendChange));                            //移除删除好友事件监听器
            Client.EventMgr.RemoveListener(EventEnum.Friend_OnNewFriend, new Action<EventEnum, object[]>(this.OnFriendChange));                         //移除新好友事件监听器
            Client.EventMgr.RemoveListener(EventEnum.Friend_OnReceiveSta, new Action<EventEnum, object[]>(this.OnFriendChange));                        //移除领取体力事件监听器
            Client.EventMgr.RemoveListener(EventEnum.Friend_OnReceiveGift, new Action<EventEnum, object[]>(this.OnFriendChange));                      //移除接受礼物事件监听器
            Client.EventMgr.RemoveListener(EventEnum.Friend_OnGiftGet, new Action<EventEnum, object[]>(this.OnFriendChange));                           //移除获取礼物事件监听器
            MainNGUIController.Instance.OnBack -= new MainNGUIController.OnChangeMenu(this.DoDialogBack);       //移除回调
            // The rows are cleared here, so the next OnEnable rebuilds them through SetData(true).
            this.friendList.ClearData();                                                                       //执行List列表的清除数据处理
        }

        /// <summary>
        /// 对话框回调
        /// </summary>
        /// <param name="last">上个状态</param>
        /// <param name="now">当前状态</param>
        private void DoDialogBack(MainNGUIType last, MainNGUIType now)
        {
            // Only the GetGift dialog closing back onto the Friend menu triggers a redraw; other
            // back transitions are ignored.
            if ((last.dialog == DialogType.GetGift) && (now.menu == MenuType.Friend))                //判断：如果上个状态是界面-赠送信息 && 当前状态是界面-好友
            {
                this.RefreshData();                                                                    //刷新界面
            }
        }

        /// <summary>
        /// 好友改变
        /// </summary>
        /// <param name="e">事件类型</param>
        /// <param name="obj">参数</param>
        private void OnFriendChange(EventEnum e, object[] obj)
        {
            // Adding or deleting a friend changes the number of rows and needs a rebuild; stamina
            // and gift events only change row contents, so redrawing the bound rows is enough.
            // Other event types are ignored.
            switch (e)
            {
                case EventEnum.Friend_OnNewFriend:                       //如果是新增好友
                case EventEnum.Friend_OnDelete:                          //如果是删除好友
                    this.SetData(false);                                 //设置数据(传入的是False)
                    break;
                case EventEnum.Friend_OnReceiveSta:                      //如果是收到体力
                case EventEnum.Friend_OnReceiveGift:                     //如果是收到礼物
                case EventEnum.Friend_OnGiftGet:                         //如果是获取礼物
                    this.RefreshData();                                  //刷新数据
                    break;
            }
        }

        /// <summary>
        /// 设置列表数据
        /// </summary>
        /// <param name="isNew">是否为新列表</param>
        private void SetData(bool isNew = true)
        {
            // The scroll offset is read before the list is replaced so it can be restored after a
            // rebuild; with no panel it stays 0.
            float scrY = 0f;                                                                                         //定义偏移量
            if (this.scroll.panel != null)                                                                           //判断：如果好友界面的面板存在
            {
                scrY = -this.scroll.panel.clipOffset.y;                                                              //赋值
            }
            this.list = Client.Friend.GetFriendList();                                                               //从所有好友列表中获取数据
            List<object> data = new List<object>();                                                                  //定义列表
            foreach (FriendInfo item in this.list)                                                                   //遍历好友数据列表
            {
                data.Add(item);                                                                                      //添加到定义列表中
            }
            this.friendList.setData(data, isNew);                                                                    //设置List数据
            // Only when isNew is false is the saved offset applied again once the list raises
            // OnDone.
            if (!isNew)                                                                                              //判断：如果不是新列表
            {
                // The handler captures scrY, so it moves the view by the offset saved in this
                // call: a clip offset y of -120 gives scrY 120 and MoveRelative(0, 120, 0),
                // followed by a small nonzero momentum.
                this.friendList.OnDone += delegate {                                                                 //添加完成时回调
                    this.scroll.MoveRelative(new Vector3(0f, scrY, 0f));                                             //移动位置
                    this.scroll.currentMomentum = new Vector3(0f, 0.001f, 0f);                                       //设置滚动动量
                };
            }
            // Shows the fetched friend count against the limit from the player's level data, for
            // example 12/30.
            this.labCount.text = "好友数量：" + this.list.Count + "/" + Client.Me.Level.Data.FriendLimit;              //设置文本
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        private void RefreshData()
        {
            this.friendList.RefreshItemData();                                                                       //刷新好友列表数据           
        }

        /// <summary>
        /// 赠送体力按钮方法
        /// </summary>
        public void AllSendButton()
        {
            // Eligible friends are gathered first so that an empty result can show the
            // nothing-to-send tip.
            List<FriendInfo> sendlist = new List<FriendInfo>();                                                      //定义好友列表数据集
            foreach(FriendInfo item in this.list)                                                                    //遍历好友列表
            {
                if (item.CanSendSta)                                                                                 //检查是否能赠送体力数据
                {
                    sendlist.Add(item);                                                                              //添加到赠送列表
                }
            }
            if (sendlist.Count > 0)                                                                                  //判断：如果赠送列表数量大于0
            {
                // Example with three eligible friends: the first two get SendSta(null) and the
                // third gets the callback, so the success tip and refresh depend only on the last
                // request's result. CanSendSta is read again before each send.
                for (int i = 0; i < sendlist.Count; i++)                                                             //遍历赠送好友列表
                {
                    if (sendlist[i].CanSendSta)                                                                      //判断：如果这个好友可以赠送体力
                    {
                        if (i == sendlist.Count - 1)                                                                 //如果是列表最后一个
                        {
                            sendlist[i].SendSta(delegate(bool ret) {                                                 //开始赠送体力，设置回调
                                if (ret)                                                                             //如果赠送体力返回值正确
                                {
                                    DialogRootController.instance.ShowTipDialog("体力赠送成功");                    //执行tip处理
                                    this.RefreshData();                                                              //刷新数据
                                }
                            });
                        }
                        else                                                                                         //如果不是列表最后一个
                        {
                            sendlist[i].SendSta(null);                                                               //开始赠送体力，不设置回调
                        }
                    }
                }
            }
            else                                                                                                     //如果没有能赠送体力的好友
            {
                DialogRootController.instance.ShowTipDialog("没有可赠送体力");                                      //执行tip处理
            }
        }

        /// <summary>
        /// 领取体力按钮方法
        /// </summary>
        public void AllGetButton()
        {
            // Friends with received stamina are gathered first so that an empty result can show
            // the nothing-to-claim tip.
            List<FriendInfo> getlist = new List<FriendInfo>();                                                       //设置领取列表                                                                 
            foreach (FriendInfo item in this.list)                                                                   //遍历数据列表
            {
                if (item.ReceivedSta > 0)                                                                            //筛选好友信息，过滤出已经被赠送体力的好友
                {
                    getlist.Add(item);                                                                               //添加到领取列表
                }
            }
            if (getlist.Count > 0)                                                                                   //判断：如果领取列表数量大于0
            {
                // staCount is added to before GetSta is called and the callback captures the
                // variable, so the tip reports the total. Example: stamina of 5, 5 and 10 makes
                // the tip show 20.
                int staCount = 0;                                                                                    //体力赠送数量
                for (int i = 0; i < getlist.Count; i++)                                                              //遍历领取列表
                {
                    if (getlist[i].ReceivedSta > 0)                                                                  //判断：如果该好友有赠送的体力
                    {
                        staCount += getlist[i].ReceivedSta;                                                          //增加体力赠送数量
                        if (i == getlist.Count - 1)                                                                  //如果是领取列表最后一个
                        {
                            // Only the last request carries a callback, and its result alone
                            // decides whether the tip is shown and the rows are redrawn.
                            getlist[i].GetSta(delegate(bool ret) {                                                   //领取体力，设置回调方法
                                if (ret)                                                                             //如果领取成功
                                {
                                    DialogRootController.instance.ShowTipDialog("成功领取" + staCount + "点体力");  //执行Tip处理
                                    this.RefreshData();                                                              //刷新数据
                                }
                            });
                        }
                        else                                                                                         //如果不是领取列表最后一个
                        {
                            getlist[i].GetSta(null);                                                                 //领取体力
                        }
                    }
                }
            }
            else                                                                                                     //如果没有能从好友领取的体力
            {
                DialogRootController.instance.ShowTipDialog("没有可领取体力");                                     //执行tip处理
            }
        }
    }
}
