/*
 * Result screen for an altar summon. It shows the price, the discount and the repeat-button text
 * for the single or ten-call option, then reveals reward cards one after another. All inputs come
 * from UIInfo (ShowAltarInfo, ShowAltarCallType, ShowAltarItemList), which must be filled before
 * the dialog is enabled. UpdateData destroys the old cards, hides goDown and shows the noClick
 * blocker, then SetItemList spawns the cards. With several rewards, each card's completion
 * callback spawns the next card, and EndMakeAltarItem restores the controls and clears the shared
 * list. isPlaying stops OnEnable from rebuilding while a reveal is running.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class AltarItemDialog : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it refers to the most recently awakened instance.
        /// </summary>
        public static AltarItemDialog instance;
        public UISprite sprCoinIcon;
        public UILabel labPrice;
        public UILabel labButtonName;
        public UILabel labDiscountCost;
        public UILabel labDiscountTag;
        public UILabel labExtraGetTip;

        public Transform itemPos;
        public Transform iniItemPos;

        public GameObject goDown;

        public GameObject noClick;
        /// <summary>
        /// Cell size used to lay the cards out in a grid of five columns.
        /// </summary>
        private float width=195;
        private float height=248;

        private List<GameObject> goList=new List<GameObject>();

        private bool isPlaying=false;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            // If the dialog is re-enabled during a reveal, the labels and cards are left
            // untouched.
            if (!isPlaying)
            {
                sprCoinIcon.spriteName = UIData.GetIconName(UIInfo.ShowAltarInfo.Data.Currency.ItemType);
                if (UIInfo.ShowAltarCallType == AltarCallType.Call1)
                {
                    // The price gets a closing bracket appended.
                    labPrice.text = UIInfo.ShowAltarInfo.Data.Call_1.CallCost.ToString() + "）";
                    labButtonName.text = Client.Altar.HideAltar ? "再购买一个" : "再召唤一次";
                    // The discount tag's parent and the discounted cost are shown only when
                    // Discount is above 0.
                    labDiscountTag.transform.parent.gameObject.SetActive(UIInfo.ShowAltarInfo.Data.Call_1.Discount>0);
                    labDiscountTag.text = CommonUtil.GetChineseNum(UIInfo.ShowAltarInfo.Data.Call_1.Discount) + "折";
                    labDiscountCost.gameObject.SetActive(UIInfo.ShowAltarInfo.Data.Call_1.Discount>0);
                    labDiscountCost.text = UIInfo.ShowAltarInfo.Data.Call_1.GetDiscountCost().ToString();
                }
                else if (UIInfo.ShowAltarCallType == AltarCallType.Call10)
                {
                    labPrice.text = UIInfo.ShowAltarInfo.Data.Call_10.CallCost.ToString() + "）";
                    labButtonName.text = Client.Altar.HideAltar ? "再购买十个" : "再召唤十次";
                    labDiscountTag.transform.parent.gameObject.SetActive(UIInfo.ShowAltarInfo.Data.Call_10.Discount>0);
                    labDiscountTag.text = CommonUtil.GetChineseNum(UIInfo.ShowAltarInfo.Data.Call_10.Discount) + "折";
                    labDiscountCost.gameObject.SetActive(UIInfo.ShowAltarInfo.Data.Call_10.Discount>0);
                    labDiscountCost.text = UIInfo.ShowAltarInfo.Data.Call_10.GetDiscountCost().ToString();
                }
                // The title is looked up by the altar's Data.Index. The suffix is x1 for Call1 and
                // x10 for any other call type.
                labExtraGetTip.text = "恭喜你获得" + AltarItem.titleName[UIInfo.ShowAltarInfo.Data.Index]+(UIInfo.ShowAltarCallType==AltarCallType.Call1?" x1":" x10");
                
                UpdateData();
            }
        }

        public void UpdateData()
        {
            // With an empty list, nothing changes and the previous cards stay.
            if (UIInfo.ShowAltarItemList.Count > 0)
            {
                if (goList.Count > 0)
                {
                    foreach (GameObject go in goList)
                    {
                        // Previous cards are destroyed so repeated calls do not stack cards.
                        Destroy(go);
                    }
                    goList.Clear();
                }
                goDown.SetActive(false);
                // noClick blocks input until EndMakeAltarItem hides it again.
                noClick.SetActive(true);
                SetItemList(UIInfo.ShowAltarItemList);
            }

        }

        private void SetItemList(List<RewardItemInfo> _list)
        {
            isPlaying = true;
            UnityEngine.Object go = MainNGUIController.Instance.LoadMenuAsObject(ListItemName.AltarGoodsItem.ToString());
            if (_list.Count == 1)
            {
                GameObject item = Instantiate(go, iniItemPos.transform.position, Quaternion.identity) as GameObject;
                item.transform.parent = itemPos;
                item.transform.localScale = Vector3.one;
                AltarGoodsItem agi = item.GetComponent<AltarGoodsItem>();
                // A single card moves to (0, -height/2), i.e. (0, -124), and finishes the reveal
                // as soon as it completes.
                agi.SetData(_list[0],0, iniItemPos.transform.localPosition, new Vector3(0, -height / 2, 0), (ret) => EndMakeAltarItem());
                goList.Add(item);
            }
            else if (_list.Count > 1)
            {
                MakeMultAltarItem(_list[0], 0);
            }

        }

        private void MakeMultAltarItem(RewardItemInfo _data, int _index)
        {
            UnityEngine.Object go = MainNGUIController.Instance.LoadMenuAsObject(ListItemName.AltarGoodsItem.ToString());
            GameObject item = Instantiate(go, iniItemPos.transform.position, Quaternion.identity) as GameObject;
            item.transform.parent = itemPos;
            item.transform.localScale = Vector3.one;
            AltarGoodsItem agi = item.GetComponent<AltarGoodsItem>();
            // Target x = (index % 5) * 195 - 390 and y = -(index / 5) * 248. Index 7 gives column
            // 2 and row 1, so (0, -248); the five columns sit at -390, -195, 0, 195 and 390. The
            // value passed back by the card is used as the index of the next card.
            agi.SetData(_data, _index, iniItemPos.transform.localPosition, new Vector3(_index % 5 * width - width * 2, -(_index / 5) * height, 0), (ret2) =>
            {
                if (ret2 < UIInfo.ShowAltarItemList.Count)
                {
                    // Reads UIInfo.ShowAltarItemList rather than the list given to SetItemList, so
                    // that list must stay unchanged until the chain ends.
                    MakeMultAltarItem(UIInfo.ShowAltarItemList[ret2], ret2);
                }
                else
                {
                    EndMakeAltarItem();
                }
            });
            goList.Add(item);
        }

        private void EndMakeAltarItem()
        {
            isPlaying = false;
            BroadcastTip.ins.gameObject.SetActive(true);
            goDown.SetActive(true);
            noClick.SetActive(false);
            // Clearing the shared list means a later UpdateData does nothing until new rewards are
            // stored.
            UIInfo.ShowAltarItemList.Clear();
        }
    }

   
}
