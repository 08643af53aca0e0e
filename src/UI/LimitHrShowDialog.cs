/*
 * Shows the rewards of a limited hero summon as items that fly from a start point into place one
 * after another. On enable it sets the repeat-summon button's price and label for the current call
 * type and starts the display, unless an animation is already running. Each item's completion
 * callback spawns the next item. After the last one, EndMakeAltarItem restores the controls and
 * clears the shared altar list.
 */
using System;
using System.Collections.Generic;
using GameClient;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 感恩节活动召唤，展示英雄dialog
    /// </summary>
    public class LimitHrShowDialog : MonoBehaviour
    {
        [HideInInspector]
        public static LimitHrShowDialog instance;

        public UILabel labPrice;

        public UILabel labButtonName;

        public Transform itemPos;
        public Transform iniItemPos;
        public GameObject goDown;
        public GameObject noClick;
        /// <summary>
        /// Cell width and height of the layout grid used for item target positions.
        /// </summary>
        float width = 195;
        float height = 248;

        List<GameObject> goList = new List<GameObject>();

        /// <summary>
        /// 播放飞行动画中
        /// </summary>
        bool isPlaying = false;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            // Skipped while items are flying, so re-enabling mid-animation neither changes the
            // labels nor restarts the display.
            if (!isPlaying)
            {
                if (LimitHeroBoard.instance.CallType == LimitHeroCallType.Call1)
                {
                    labPrice.text = Client.LimitHero.limitHeroInfo.OnceCost + "） ";
                    labButtonName.text = "再召唤一次";
                }
                else if (LimitHeroBoard.instance.CallType == LimitHeroCallType.Call10)
                {
                    labPrice.text = Client.LimitHero.limitHeroInfo.TenCost + "） ";
                    labButtonName.text = "再召唤十次";
                }

                UpdateData();
            }
        }

        /// <summary>
        /// 刷新显示
        /// </summary>
        public void UpdateData()
        {
            // With an empty reward list nothing changes, including the button and click-blocker
            // states.
            if (LimitHeroBoard.instance.ShowRewardList.Count > 0)
            {
                if (goList.Count > 0)
                {
                    foreach (GameObject g in goList)
                    {
                        Destroy(g);
                    }

                    goList.Clear();
                }

                // The controls are hidden and the click blocker shown until EndMakeAltarItem
                // reverses both.
                goDown.SetActive(false);
                noClick.SetActive(true);
                SetItemList(LimitHeroBoard.instance.ShowRewardList);
            }
        }

        void SetItemList(List<RewardItemInfo> _list)
        {
            isPlaying = true;

            if (_list.Count == 1)
            {

                //因为如果只有一个装备，会和返回状态有冲突所以需要特殊处理
                UnityEngine.Object AltarItem = MainNGUIController.Instance.LoadMenuAsObject(ListItemName.AltarGoodsItem.ToString());
                GameObject item = Instantiate(AltarItem, iniItemPos.transform.position, Quaternion.identity) as GameObject;
                item.transform.parent = itemPos;
                item.transform.localScale = Vector3.one;
                AltarGoodsItem temp1 = item.GetComponent<AltarGoodsItem>();
                // A single item lands at (0, -height/2), i.e. (0, -124), and its callback ends the
                // display directly.
                temp1.SetData(_list[0], 0, iniItemPos.transform.localPosition
                    , new Vector3(0, -height / 2, 0), delegate(int ret) { EndMakeAltarItem(); });
                goList.Add(item);
            }
            else if (_list.Count > 1)
            {
                MakeMultAltarItem(_list[0], 0);
            }
        }

        /// <summary>
        /// 召唤多个物品的情况
        /// </summary>
        /// <param name="_data"></param>
        /// <param name="_index"></param>
        void MakeMultAltarItem(RewardItemInfo _data, int _index)
        {
            UnityEngine.Object AltarItem = MainNGUIController.Instance.LoadMenuAsObject(ListItemName.AltarGoodsItem.ToString());
            GameObject item = Instantiate(AltarItem, iniItemPos.transform.position, Quaternion.identity) as GameObject;
            item.transform.parent = itemPos;
            item.transform.localScale = Vector3.one;
            AltarGoodsItem temp1 = item.GetComponent<AltarGoodsItem>();
            // Grid of 5 per row: x = (i%5)·195 − 390 gives columns −390, −195, 0, 195, 390, and y
            // = −(i/5)·248; index 7 lands at (0, −248).
            temp1.SetData(_data, _index, iniItemPos.transform.localPosition,
                new Vector3((_index % 5) * width - 2 * width, -(_index / 5) * height, 0),
                delegate(int ret)
                {
                    // The callback value is used as the next index, and the chain continues while
                    // it is below the count, reading the board's current list rather than the one
                    // passed into SetItemList.
                    if (ret < LimitHeroBoard.instance.ShowRewardList.Count)
                    {
                        MakeMultAltarItem(LimitHeroBoard.instance.ShowRewardList[ret], ret);
                    }
                    else
                    {
                        EndMakeAltarItem();
                    }
                });
            goList.Add(item);
        }

        /// <summary>
        /// 完成所有物品的生成
        /// </summary>
        void EndMakeAltarItem()
        {
            isPlaying = false;
            BroadcastTip.ins.gameObject.SetActive(true);
            goDown.SetActive(true);
            noClick.SetActive(false);

            // The shared altar item list is cleared only once every item has finished.
            UIInfo.ShowAltarItemList.Clear();
            Debug.Log("OnAlterCall_AfterAni");
        }

    }
}
