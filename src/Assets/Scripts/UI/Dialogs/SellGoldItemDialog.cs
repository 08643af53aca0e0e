/*
 * Shows a sell-confirmation dialog for the item list in UIInfo.ShowSellGoldItemList. On enable it
 * spawns one SellGoldItem row per entry under itemPos, lays the rows out in a grid, sizes the
 * background to fit and shows the summed selling price. SellOKButton, reached through the static
 * instance, sells the full amount of each listed item and closes the dialog from a sale callback.
 * Rows are destroyed on disable, so every enable rebuilds them.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 提示框 -多行
    /// </summary>
    public class SellGoldItemDialog : MonoBehaviour
    {
        public static SellGoldItemDialog instance;
        public UILabel labPrice;
        public Transform itemPos;
        public UISprite sprItemBK;

        private List<BagItemInfo> infoList = new List<BagItemInfo>();
        private List<GameObject> goList = new List<GameObject>();

        private int rowCount = 2;  //横排个数
        private int rowHeight = 120;  //行高
        private int iniRowHeight = 60;  //背景初始高度
        private int rowGap = 420;  //每列之间的间隔
        void Awake()
        {
            instance = this;
        }
        void OnEnable()
        {
            SetDialogData(UIInfo.ShowSellGoldItemList);
        }

        void OnDisable()
        {
            // Destroying the rows here keeps the next OnEnable from adding new rows on top of old
            // ones.
            if (goList.Count > 0)
            {
                foreach (var go in goList)
                {
                    if (go != null)
                        Destroy(go);
                }
            }
            goList.Clear();
        }

        void SetDialogData(List<BagItemInfo> _list)
        {
            if (_list.Count <= 0)
            {
                Debug.LogError("list is null");
                return;
            }

            infoList = _list;

            int sumGoldAmount = 0;
            for (int i = 0; i < infoList.Count; i++)
            {
                var go = MainNGUIController.Instance.LoadMenuAsGameObject(itemPos, ListItemName.SellGoldItem.ToString(), ListItemName.None);
                var script = go.GetComponent<SellGoldItem>();
                script.SetData(infoList[i]);
                // Price and amount are each cast to int before multiplying, e.g. price 50 with 3
                // items adds 150.
                sumGoldAmount += (int)infoList[i].Data.SellingPrice * (int)infoList[i].Amount;
                goList.Add(go);
            }

            for (int i = 0; i < goList.Count; i++)
            {
                // Rows fill left to right, rowCount per row, and are centred vertically on
                // itemPos; with 5 items (5-1)/2 is 2, so the rows sit at y 120, 0 and -120 and the
                // columns at x 0 and 420.
                goList[i].transform.localPosition = new Vector3((i % rowCount) * rowGap, (-(i / rowCount) + ((goList.Count - 1) / rowCount) * 0.5f) * rowHeight, 0);
            }

            // The background grows one row height per started row, e.g. 5 items give 60 + 3 * 120
            // = 420.
            sprItemBK.height = iniRowHeight + Mathf.CeilToInt((float)goList.Count / (float)rowCount) * rowHeight;

            labPrice.text = sumGoldAmount.ToString();
        }

        public void SellOKButton()
        {
            foreach (var _info in infoList)
            {
                var info = _info;
                info.Sell((int)info.Amount, ret =>
                {
                    if (ret)
                    {
                        // Only the success callback of the last entry in infoList closes the
                        // dialog.
                        if (infoList.IndexOf(info) == infoList.Count - 1)
                        {
                            DialogRootController.instance.CloseDialog();
                        }
                    }
                });
            }
            AudioController.Instance.SetAudio(AudioName.Audio_Sale_Buy, false, AudioState.Play);
        }

    }
}
