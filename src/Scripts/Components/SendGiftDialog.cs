/*
 * Runs the dialog for giving a friend either bag items or artifacts. It shows the friend's name
 * cut to a fixed width, fills one of two scrolling lists, shows the chosen entry in a detail panel
 * and sends the gift. SendGiftItem and SendArtifactItem rows reach it through the static instance:
 * on click they call SetItemInfo or SetArtifactInfo and raise Check or CheckArtifact so that every
 * row updates its highlight. The fields max and count are shared by the detail setters,
 * ChangeBuyAmount and SendButton, and a max of 0 means nothing is selected, which blocks both
 * amount changes and sending. Which branch those two methods take depends on UIInfo.ShowGiftType,
 * not on which list is showing.
 */
namespace UI
{
    using GameClient;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class SendGiftDialog : MonoBehaviour
    {
        private FriendInfo info = null;                                                  //存储传入的好友数据
        /// <summary>
        /// Assigned in Awake; rows dereference it, so a dialog must have awoken before any row is
        /// bound or clicked.
        /// </summary>
        public static SendGiftDialog instance;                                            //SendGiftDialog的物件实例化
        public AdvenceListContent scrollitem;                                             //存储赠送物品列表
        public AdvenceListContent scrollArtifact;                                         //存储赠送神器列表
        public UIWidget itemPanel;                                                      //物品界面面板
        public UIWidget artifactPanel;                                                  //神器界面面板    
        public UILabel LabName;                                                          //好友名称文本
        public UILabel Num;                                                               //物品数量文本
        public UILabel Level;                                                              //神器等级文本
        public UILabel labItem;                                                            //提示文本
        public CommonItemIcon itemIcon;                                                   //物品图标
        public UISprite ArtifactIcon;                                                   //神器图标
        public UISprite ArtifactFrame;                                                   //神器品质框    
        public UISprite noicon;                                                           //无神器或者物品时的背景图
        public UISprite rating;                                                           //神器品质图标
        /// <summary>
        /// Currently selected item, or null; SendButton gives it together with count.
        /// </summary>
        public GameClient.ItemData iteminfo = null;                                       //存储临时物品信息
        /// <summary>
        /// Artifact chosen by a row click. SetArtifactInfo(null) does not clear it, but the max of
        /// 0 it sets keeps SendButton from using it.
        /// </summary>
        private ArtifactInfo artifactinfo = null;                                         //存储临时神器信息
        /// <summary>
        /// Raised by an item row with itself as sender so that every subscribed row can toggle its
        /// selection marker; the rows add and remove their own handlers.
        /// </summary>
        public Action<SendGiftItem> Check;                                               //SendGiftItem检测事件
        public Action<SendArtifactItem> CheckArtifact;                                   //SendArtifactItem图标检测事件
        public Transform tipPos;                                                          //实例化预设体的位置
        /// <summary>
        /// Upper bound for count: the item's NowAmount, 1 for an artifact, or 0 when nothing is
        /// selected.
        /// </summary>
        private int max;                                                                  //最大数量
        /// <summary>
        /// Amount to send; each detail setter resets it to 1, and ChangeBuyAmount keeps it within 1
        /// to max.
        /// </summary>
        private int count = 1;                                                            //当前选中数量

        /// <summary>
        /// Awake是Unity的生命周期函数，当脚本实例加载时调用并执行第一次
        /// </summary>
        private void Awake()
        {
            instance = this;                                                                    //保存实例
        }

        /// <summary>
        /// 激活物件
        /// </summary>
        private void OnEnable()
        {
            // UpdateSendGift runs through MonoBehaviour.Invoke 0.01 seconds after enabling, so
            // UIInfo.ShowFriendInfo is read when the delay ends, not at this point.
            base.Invoke("UpdateSendGift", 0.01f);                                                                               //初始化界面
        }

        /// <summary>
        /// 失效物件
        /// </summary>
        private void OnDisable()
        {
            // Clearing both lists and resetting the gift type to Item means the next opening
            // starts in item mode, which matches UpdateSendGift building the item list.
            this.scrollArtifact.ClearData();                                                                      //清除神器列表                                                 
            this.scrollitem.ClearData();                                                                          //清除物品列表信息
            UIInfo.ShowGiftType = FriendGiftType.Item;                                                            //保存赠送内容类型
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void UpdateSendGift()
        {
            this.info = UIInfo.ShowFriendInfo;                                                                    //从UIInfo中获取好友信息
            // The fixed sample string is used only to measure a maximum printed width for the name
            // label, and the label is cleared again right after.
            LabName.text = "第三方咖啡咖";                                                                         //添加占位文字
            float max = this.LabName.printedSize.x;                                                               //获取占位文字的显示宽度
            this.LabName.text = string.Empty;                                                                     //清空
            string tempStr = string.Empty;                                                                        //声明临时字符串存储
            // Width is checked before each character is appended, so the label can run one
            // character past max; that character is removed on the next pass and an ellipsis is
            // added. Example: if the label first exceeds max after 7 characters of a 10-character
            // name, the pass with i = 7 trims the text to 6 characters plus "...".
            for (int i = 0; i < this.info.Nickname.Length; i++)                                                   //遍历好友名字字符数组
            {
                if (this.LabName.printedSize.x <= max)                                                            //如果字符串长度小于最大长度
                {
                    tempStr = tempStr + this.info.Nickname[i];                                                    //添加到临时字符串
                    this.LabName.text = tempStr;                                                                  //重新赋值
                }
                else                                                                                              //如果字符串长度大于最大长度
                {
                    tempStr = tempStr.Substring(0, (tempStr.Length - 1));                                         //删减临时字符串
                    tempStr = tempStr + "...";                                                                    //拼接省略号
                    this.LabName.text = tempStr;                                                                  //重新赋值
                    break;
                }
            }
            this.LabName.text = this.LabName.text;                                                                //重新赋值

            // The dialog always opens on the item list with no item selected.
            this.SetItemData();                                                                                   //初始化物品列表数据
            this.SetItemInfo(null);                                                                               //初始化物品选择界面的物品信息     
        }

        /// <summary>
        /// 设置物品列表
        /// </summary>
        private void SetItemData()
        {
            this.itemPanel.gameObject.SetActive(true);                                                            //物品界面面板激活
            this.artifactPanel.gameObject.SetActive(false);                                                       //神器界面面板失效
            this.itemIcon.gameObject.SetActive(true);                                                             //物品图片激活
            this.ArtifactIcon.gameObject.SetActive(false);                                                        //神器图片失效
            // Only the ItemData of each giftable bag entry goes into the list; SendGiftItem casts
            // each entry back to ItemData.
            List<BagItemInfo> items = Client.Bag.GetCanGiveItems();                                               //从背包物品中，获取可分享物品
            List<object> datas = new List<object>();                                                              //定义物品列表
            for (int i = 0, count = items.Count; i < count; i++)                                                  //遍历背包物品
            {
                datas.Add(items[i].Data);                                                                         //把可分享物品添加到定义的物品列表
            }
            this.scrollitem.setData(datas);                                                                       //执行默认列表管理的设置列表数据过处理
        }

        /// <summary>
        /// 设置神器列表
        /// </summary>
        private void SetArtifactData()
        {
            this.itemPanel.gameObject.SetActive(false);                                                           //物品界面面板失效
            this.artifactPanel.gameObject.SetActive(true);                                                        //神器界面面板激活
            this.itemIcon.gameObject.SetActive(false);                                                            //物品图片失效
            this.ArtifactIcon.gameObject.SetActive(true);                                                         //神器图片激活
            // Two filters follow: entries flagged IsMain are removed, and so is any entry whose
            // reward data has CanGive false, so neither can be chosen for sending.
            List<ArtifactInfo> artifactInfos = Client.Artifact.GetInfoSortByLevel(0);                             //从神器栏位中获取神器信息，存储临时神器数据集
            artifactInfos.RemoveAll(delegate(ArtifactInfo el) {                                                   //神器信息列表，删除主神器                                   
                return el.IsMain;                                                                                
            });
            artifactInfos.RemoveAll(delegate(ArtifactInfo el) {                                                   //神器信息列表，删除:”神器“等于不能赠送的神器                                                                  
                return !el.Data.FindRewardData().CanGive;                                                        
            });

            // The list control takes a List<object>, so the filtered artifacts are copied into
            // one, keeping the order GetInfoSortByLevel returned.
            List<object> sources = new List<object>();                                                            //存储神器的列表
            for (int i = 0, count = artifactInfos.Count; i < count; i++)                                          //遍历神器数量
            {
                sources.Add(artifactInfos[i]);                                                                    //把神器添加到神器数据集
            }
            this.scrollArtifact.setData(sources);                                                                 //执行默认列表管理中的设置数据列表处理
        }

        /// <summary>
        /// 设置物品信息
        /// </summary>
        /// <param name="_data">物品信息</param>
        public void SetItemInfo(ItemData _data)
        {
            // Resetting max and count first means a null argument leaves the nothing-selected
            // state, in which ChangeBuyAmount and SendButton do nothing.
            max = 0;                                                                                              //物品信息最大数量归零
            count = 1;                                                                                            //物品当前选中数量初始化为1
            iteminfo = _data;                                                                                     //暂时存储物品信息
            if (iteminfo != null)                                                                                 //如果物品信息有数据不为空
            {
                this.itemIcon.gameObject.SetActive(true);                                                         //物品图片激活
                this.noicon.gameObject.SetActive(false);                                                          //无物品图片失效
                // Example: an item with NowAmount 5 gives max 5 and the label shows 1/5, with the
                // selected amount in colored markup.
                max = iteminfo.NowAmount;                                                                         //获取物品当前数量
                this.itemIcon.SetItemIconData(iteminfo, null, string.Empty);                                      //初始化物品数据
                this.Num.text = "[c][6B8E23]1[-][/c]/" + max;                                                     // 设置界面数量[当前选中数量/最大数量]
                labItem.text = iteminfo.Name;                                                                     //获取物品名称
            }
            else                                                                                                  //如果物品信息数据为空
            {
                this.noicon.gameObject.SetActive(true);                                                           //无物品图片激活
                this.itemIcon.gameObject.SetActive(false);                                                        //物品图片失效
                // The atlas of the icon's UISprite is cleared so the hidden icon keeps no image
                // from the last item.
                this.itemIcon.GetComponent<UISprite>().atlas = null;                                              //物品图片atlas为空
                this.Num.text = "[c][6B8E23]0[-][/c]/0" ;                                                         //物品信息面板数量栏初始化
                labItem.text = "请选择物品";                                                                      //初始化物品信息名称
            }
        }

        /// <summary>
        /// 设置神器信息
        /// </summary>
        /// <param name="_data">神器信息</param>
        public void SetArtifactInfo(ArtifactInfo _data)
        {
            // Artifacts are sent one at a time, so a selected artifact gets max 1 and count 1, and
            // the amount buttons have no effect in artifact mode.
            this.max = 0;                                                                                          //神器信息当前最大数量归零
            this.count = 1;                                                                                        //神器信息当前选中数量初始化为1
            if (_data != null)                                                                                     //如果神器信息不为空
            {
                ArtifactIcon.gameObject.SetActive(true);                                                           //有神器时，神器图片激活
                noicon.gameObject.SetActive(false);                                                                //没有神器时，背景图片失效
                artifactinfo = _data;                                                                              //存储临时数据
                UIInfo.ShowTipArtifactInfo = artifactinfo;                                                         //存储提示神器数据
                this.max = 1;                                                                                      //获取神器数量        
                this.Num.text = "[c][6B8E23]1[-][/c]/1";                                                           //设置神器数量界面
                this.ArtifactIcon.atlas = UIData.GetUIAtlas(_data.Data.Icon.AtlasName);                            //根据神器数据设置神器头像
                this.ArtifactIcon.spriteName = _data.Data.Icon.SpriteName;                                         //根据神器数据设置神器头像
                this.ArtifactFrame.atlas = UIData.GetUIAtlas(_data.Data.Rating.Frame.AtlasName);                   //根据神器数据设置神器边框
                this.ArtifactFrame.spriteName = _data.Data.Rating.Frame.SpriteName;                                //根据神器数据设置神器边框
                this.rating.atlas = UIData.GetUIAtlas("UI Atlas");                                                 //根据神器数据设置神器品质图标
                this.rating.spriteName = ModArtifact.GetRatingIcon(_data.Data.Rating.Name);                       //根据神器数据设置神器品质图标
                this.Level.text = "Lv." + _data.Level;                                                             //根据神器数据设置神器等级
                labItem.text = _data.Data.Name;                                                                    //根据神器数据设置神器名称
            }
            else                                                                                                   //如果神器为空
            {
                // Only the hidden icon's atlas is cleared; the frame, rating and level widgets
                // keep their last values.
                this.ArtifactIcon.atlas = null;                                                                    //神器图片不获取任何数据
                this.ArtifactIcon.gameObject.SetActive(false);                                                     //神器图片失效
                this.noicon.gameObject.SetActive(true);                                                            //背景图片激活
                
                this.Num.text = "[c][6B8E23]0[-][/c]/0";                                                           //神器信息面板数量栏初始化
                labItem.text = "请选择物品";                                                                       //初始化物品信息名称
            }
        }

        /// <summary>
        /// 左侧标题切换
        /// </summary>
        /// <param name="type">界面类型</param>
        public void LeftTagButton(FriendGiftType type)
        {
            // Any type other than Item is treated as the artifact view. Switching tabs always
            // clears the selection and sets max to 0. This method does not change
            // UIInfo.ShowGiftType, which ChangeBuyAmount and SendButton check.
            if (type == FriendGiftType.Item)                          //判断：如果界面类型为物品
            {
                this.SetItemData();                                   //初始化物品列表数据
                this.SetItemInfo(null);                               //初始化物品信息面板数据
            }
            else
            {
                this.SetArtifactData();                               //初始化神器列表数据
                this.SetArtifactInfo(null);                           //初始化神器信息面板数据
            }
        }

        /// <summary>
        /// 设置赠送数量
        /// </summary>
        /// <param name="_amount">数量变化值</param>
        /// <param name="_isMax">是否直接设为最大数量</param>
        public void ChangeBuyAmount(int _amount, bool _isMax = false)
        {
            // Changes apply only in item mode while something is selected. Example: with max 5 and
            // count 4, _amount 3 gives Clamp(7, 1, 5) = 5, _amount -10 gives 1, and _isMax jumps
            // straight to 5.
            if ((UIInfo.ShowGiftType == FriendGiftType.Item)  && (max != 0))   //判断：如果当前界面类型为物品界面类型并且物品最大数量不为0
            {
                if (!_isMax)                                                   //判断：如果不是直接设为最大数量
                {
                    count = Mathf.Clamp(count + _amount, 1, max);              //计算数值：当前数量 + 变化值 限定在 1 ~ 最大数量之间
                }
                else
                {
                    count = max;                                               //赋值最大数值           
                }
                Num.text = "[c][6B8E23]" + count+ "[-][/c]" + "/" + max;       //设置物品数量面板                   
            }
        }

        /// <summary>
        /// 赠送方法
        /// </summary>
        public void SendButton()
        {
            // Nothing is sent when max is 0, which covers no selection and also an item whose
            // NowAmount was 0.
            if ((UIInfo.ShowGiftType == FriendGiftType.Item) && (max != 0))    //判断：如果当前界面类型为物品界面类型并且物品最大数量不为0
            {
                // The callback reads info and iteminfo when the reply arrives. On success the item
                // list is read again from Client.Bag and the selection is reset; on failure the
                // dialog is left unchanged.
                info.GiveItem(iteminfo, count, delegate(bool ret) {             //赠送一定数量的物品给指定好友，添加回调方法
                    if (ret)                                                    //如果ret无异常
                    {
                        DialogRootController.instance.ShowTipDialog("向好友 " + UIData.StrColorSkyBlue + info.Nickname + UIData.StrColorEnd + 
                            " 赠送物品 " + UIData.StrColorGreen + iteminfo.Name + UIData.StrColorEnd + " 成功");//提示Tip
                        this.SetItemData();                                     //重新初始化数据
                        this.SetItemInfo(null);                                 //重新初始化数据
                    }
                });
            }
            else if ((UIInfo.ShowGiftType == FriendGiftType.Artifact) && (max != 0))//判断：如果当前界面类型为神器界面类型并且神器最大数量不为0
            {
                // Artifacts are given without a count. On success the artifact list is rebuilt
                // through the same filters and the selection is cleared.
                info.GiveArtifact(artifactinfo, delegate(bool ret)
                {                                                               //赠送指定好友一定的神器，添加回调方法
                    if (ret)                                                    //如果ret无异常
                    {
                        DialogRootController.instance.ShowTipDialog("向好友 " + UIData.StrColorSkyBlue + info.Nickname + UIData.StrColorEnd + 
                            " 赠送神器 " + UIData.StrColorGreen + artifactinfo.Data.Name + UIData.StrColorEnd + " 成功");//提示Tip
                        this.SetArtifactData();                                 //重新初始化数据
                        this.SetArtifactInfo(null);                             //重新初始化数据
                    }
                });
            }
        }
    }
}
