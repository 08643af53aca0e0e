/*
 * Shows an item's icon, name, amount and the places it can be obtained, reading
 * UIInfo.ShowGetItemData on enable and again on each OnBack event of the main controller. For a
 * soul stone it shows the hero's current stone count against a target and refreshes the hero list
 * board if one exists. Campaigns that drop the item fill the getPlace slots, and unused slots are
 * hidden. With no dropping campaign it shows a tip chosen by the item's GetWay, plus its optional
 * description.
 */
using UnityEngine;
using UI;
using GameClient;
using System.Collections.Generic;

namespace UI
{
    public class GetPlaceDialog : MonoBehaviour
    {
        public CommonItemIcon itemIcon;
        public UILabel itemName;
        public UILabel itemAmount;
        public UILabel labNoPlaceTip;
        public GetPlace[] getPlace;
        public GameObject goGetPlace;

        ItemData data;

        void OnEnable()
        {
            MainNGUIController.Instance.OnBack += UpdateData;
            UpdateData();
        }
        void OnDisable()
        {
            MainNGUIController.Instance.OnBack -= UpdateData;
        }

        /// <summary>
        /// The null defaults let this method serve both as the OnBack handler and as a plain call
        /// from OnEnable.
        /// </summary>
        void UpdateData(MainNGUIType last = null, MainNGUIType now = null)
        {
            SetData(UIInfo.ShowGetItemData);
            if (data.ItemType == ItemType.SoulStone)
            {
                HeroData h = ((SoulStone)data).Hero;
                if (h != null && HeroListBoard.instance != null)
                {
                    // A hero that can be unlocked gets a full list update; any other gets only a
                    // data refresh.
                    if (h.CanBeUnlocked)
                        HeroListBoard.instance.UpdateListData();
                    else
                        HeroListBoard.instance.RefreshData();
                }
            }
        }

        public void SetData(ItemData _data)
        {
            data = _data;
            itemIcon.SetItemIconData(data);

            if (data.ItemType == ItemType.SoulStone)
            {
                HeroData h = ((SoulStone)data).Hero;
                // Returning here also skips the campaign section, so the slots keep whatever they
                // showed before.
                if (h == null) return;
                itemName.text = h.Name;

                // With MyInfo present the target is the rank's upgrade total, otherwise the unlock
                // cost; the count is orange below the target and dark green once reached, so 12 of
                // 30 shows as (12/30) with 12 in orange.
                if(h.MyInfo != null)
                {
                    if (h.NowSoulStone < h.MyInfo.Rank.UpgradeTotalSoulStone)
                        itemAmount.text = "（[c]" + UIData.StrColorOrange + h.NowSoulStone + UIData.StrColorEnd + "[/c]/" + h.MyInfo.Rank.UpgradeTotalSoulStone + "）";
                    else
                        itemAmount.text = "（[c]" + UIData.StrColorDarkGreen + h.NowSoulStone + UIData.StrColorEnd + "[/c]/" + h.MyInfo.Rank.UpgradeTotalSoulStone + "）";
                }
                else
                {
                    if (h.NowSoulStone < h.UnlockSoulStoneCost)
                        itemAmount.text = "（[c]" + UIData.StrColorOrange + h.NowSoulStone + UIData.StrColorEnd + "[/c]/" + h.UnlockSoulStoneCost + "）";
                    else
                        itemAmount.text = "（[c]" + UIData.StrColorDarkGreen + h.NowSoulStone + UIData.StrColorEnd + "[/c]/" + h.UnlockSoulStoneCost + "）";
                }
            }
            else
            {
                itemName.text = data.Name;
                itemAmount.text = string.Empty;
            }

            List<CampaignData> campaigns = data.DroppedCampaigns;
            if (campaigns.Count > 0)
            {
                goGetPlace.SetActive(true);
                labNoPlaceTip.gameObject.SetActive(false);
                // Slots past the campaign count are hidden, and campaigns past the slot count are
                // not shown; 2 campaigns in 4 slots fill slots 0 and 1 and hide 2 and 3.
                for (int i = 0, max = getPlace.Length; i < max; i++)
                {
                    if (i < campaigns.Count)
                    {
                        getPlace[i].sprIcon.atlas = UIData.GetUIAtlas(campaigns[i].Icon.AtlasName);
                        getPlace[i].sprIcon.spriteName = campaigns[i].Icon.SpriteName;
                        // Chapter.Index is zero-based, so index 0 is displayed as chapter 1.
                        getPlace[i].labSection.text = UIData.StrColorBrown + "第" + (campaigns[i].Chapter.Index + 1) + "章";
                        if (campaigns[i].Chapter.CampaignType == CampaignType.Elite)
                            getPlace[i].labSection.text += UIData.ColorText(" 精英", UIData.ComDarkRed);
                        // An unlocked campaign with a play limit appends remaining/limit, such as
                        // (2/3); a locked one appends a red not-opened tag instead.
                        if (campaigns[i].MyInfo.Unlocked)
                        {
                            if (campaigns[i].PlayLimit > 0)
                                getPlace[i].labSection.text += " （" + campaigns[i].MyInfo.RemainPlayTimes + "/" + campaigns[i].PlayLimit + "）";
                        }
                        else
                        {
                            getPlace[i].labSection.text += UIData.ColorText("（未开启）", UIData.ComDarkRed);
                        }
                        getPlace[i].labLevelName.text = campaigns[i].MapName;

                        // The campaign is stored on the slot's button as its data.
                        getPlace[i].button.Data = campaigns[i];

                        getPlace[i].goActive.SetActive(true);
                    }
                    else
                    {
                        getPlace[i].goActive.SetActive(false);
                    }
                }
            }
            else
            {
                goGetPlace.SetActive(false);
                labNoPlaceTip.gameObject.SetActive(true);

                // With nothing dropping it, the tip names the shop or altar given by GetWay; any
                // other way falls back to a not-dropped-by-levels message.
                switch (data.GetWay)
                {
                    case ItemGetWay.ArenaShop:
                        labNoPlaceTip.text = "可以从竞技场商店兑换获得";
                        break;
                    case ItemGetWay.MeleeShop:
                        labNoPlaceTip.text = "可以从实时角斗场商店兑换获得";
                        break;
                    case ItemGetWay.Altar:
                        labNoPlaceTip.text = "可以从祭坛中召唤获得";
                        break;
                    case ItemGetWay.GuildShop:
                        labNoPlaceTip.text = "可以从公会商店兑换获得";
                        break;
                    case ItemGetWay.ActivityShop:
                        labNoPlaceTip.text = "可以从升阶商店兑换获得";
                        break;
                    case ItemGetWay.CrackShop:
                        labNoPlaceTip.text = "可以从破解商城获得";
                        break;
                    default:
                        labNoPlaceTip.text = "该物品暂不由关卡掉落";
                        break;
                }

                // The description is appended on a new line in parentheses.
                if (!string.IsNullOrEmpty(data.GetWayDesc))
                {
                    labNoPlaceTip.text += string.Format("\n（{0}）", data.GetWayDesc);
                }
            }
        }
    }
}
