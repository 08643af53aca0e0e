/*
 * Draws one received gift, either an item or an artifact, with its cost, and handles the row's get
 * and delete actions. Both actions go through the gift object's callback-based calls and, on
 * success, reload the gift list through GetGiftDialog.instance when that dialog exists.
 */
using UnityEngine;
using GameClient;
using System.Collections.Generic;
using System;
namespace UI
{
    public class GetGiftItem : BaseListItem
    {
        [SerializeField]
        public UILabel labName, labNum, IconNum, LimitTime, level;
        [SerializeField]
        public UISprite sprItemIcon, Frame, Icon, rating;
        [SerializeField]
        public CommonItemIcon item;

        private FriendGiftInfo info;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // A new gift object redraws the row; the same object goes to RefreshData, which here
            // redraws without calling the base method.
            if (this.info != (FriendGiftInfo)obj)
            {
                this.info = (FriendGiftInfo)obj;
                this.SetItemData();
            }
            else
            {
                this.RefreshData();
            }
        }
        public override void RefreshData()
        {
            SetItemData();
        }

        void SetItemData() {
            ItemInfo costItem = info.Cost;
            // With no cost, the cost icon's parent is hidden and the count text cleared, so a free
            // gift shows no price.
            if (costItem == null)
            {
                this.Icon.transform.parent.gameObject.SetActive(false);
                IconNum.text = string.Empty;
            }
            else
            {
                this.Icon.transform.parent.gameObject.SetActive(true);
                // The cost amount is coloured by whether the player holds enough: holding 5
                // against a cost of 10 shows 10 in red, while holding 10 or more uses the other
                // colour.
                IconNum.text = "[c][" + (costItem.Data.NowAmount >= costItem.Amount ? "6B8E23]" : "FF0000]") + costItem.Amount.ToString() + "[/c]";
                Icon.spriteName = UIData.GetIconName(costItem.Data.ItemType);
            }
            // Only Item and Artifact are handled; any other type leaves the widgets as they were
            // set for the previous data.
            switch (info.Type)
            {
                case FriendGiftType.Item:
                    level.gameObject.SetActive(false);
                    sprItemIcon.gameObject.SetActive(false);
                    item.gameObject.SetActive(true);
                    // Item gifts use the shared item icon widget and hide the artifact-only level
                    // label and sprite.
                    item.SetItemIconData(info.ItemInfo.Data);

                    labName.text = info.ItemInfo.Data.Name;
                    labNum.text = info.ItemInfo.Amount.ToString();
                    break;
                case FriendGiftType.Artifact:
                    level.gameObject.SetActive(true);
                    sprItemIcon.gameObject.SetActive(true);
                    item.gameObject.SetActive(false);
                    level.text = "Lv." + info.ArtifactInfo.Level;
                    labName.text = info.ArtifactInfo.Data.Name;
                    // An artifact gift counts as a single piece here, and it shows its level and
                    // rating frame instead of the item icon widget.
                    labNum.text = "1";
                    sprItemIcon.atlas = UIData.GetUIAtlas(info.ArtifactInfo.Data.Icon.AtlasName);
                    sprItemIcon.spriteName = info.ArtifactInfo.Data.Icon.SpriteName;
                    Frame.atlas = UIData.GetUIAtlas(info.ArtifactInfo.Data.Rating.Frame.AtlasName);
                    Frame.spriteName = info.ArtifactInfo.Data.Rating.Frame.SpriteName;
                    rating.atlas = UIData.GetUIAtlas("UI Atlas");
                    rating.spriteName = ModArtifact.GetRatingIcon(info.ArtifactInfo.Data.Rating.Name);
                    break;
            }
        }

        //移除礼物
        public void DeleteGift()
        {
            if (info != null)
            {
                // Deletion runs only after the notice dialog is confirmed; the dialog is closed
                // and the list reloaded only when the delete callback reports success.
                DialogRootController.instance.ShowDialog(DialogType.Notice, "该礼物将消失，是否确定？", () =>
                {
                    info.DeleteGift((b) =>
                    {
                        if (b)
                        {
                            DialogRootController.instance.CloseDialog();
                            if (GetGiftDialog.instance != null) {
                                GetGiftDialog.instance.UpdateGiftLogInfo();
                            }
                        }
                    });
                }, null, 2, "确 定", "取 消");
            }
        }
 
        //获取礼物
        public void GetGift()
        {
            if (info != null)
            {
                // Only CanGet calls Get; each shortfall or already-got status shows its own tip
                // instead.
                switch (info.GetStatus())
                {
                    case FriendGiftGetStatus.CanGet:

                        info.Get((ret) =>
                        {
                            if (ret)
                            {
                                UIInfo.GetItemDialogTitle = "领取礼物";
                                List<RewardItemInfo> rewards = new List<RewardItemInfo>();
                                // An artifact becomes a reward built from its reward data with
                                // amount 1, while other types reuse the gift's ItemInfo directly.
                                if (info.Type == FriendGiftType.Artifact)
                                {
                                    rewards.Add(new RewardItemInfo(info.ArtifactInfo.Data.FindRewardData(), 1));
                                }
                                else
                                {
                                    rewards.Add(new RewardItemInfo(info.ItemInfo));
                                }
                                UIInfo.ShowRewardItemInfoList = rewards;
                                DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
                                if (GetGiftDialog.instance != null)
                                {
                                    GetGiftDialog.instance.UpdateGiftLogInfo();
                                }
                            }
                        }
                        );
                        break;
                    case FriendGiftGetStatus.AlreadyGot:
                        DialogRootController.instance.ShowTipDialog("已经领取过了");
                        break;
                    case FriendGiftGetStatus.NoGem:
                        UIInfo.ShowNoGemTip();
                        break;
                    case FriendGiftGetStatus.NoGold:
                        UIInfo.ShowNoGoldTip("金币不足，是否使用炼金术？");
                        break;
                    case FriendGiftGetStatus.NoCurrency:
                        DialogRootController.instance.ShowTipDialog("领取所需货币不足");
                        break;
                }
            }
        }
    }
}
