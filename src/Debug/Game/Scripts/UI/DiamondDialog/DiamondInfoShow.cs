/*
 * Fills the recharge order scroll list and the VIP buff strip under it. UpdateListData copies the
 * IAP order list into the scroll content and then calls UpdateBuffInfo. UpdateBuffInfo shows one
 * of three states (function locked, no buffs, buff icons) and reuses pooled BuffIcon copies of the
 * buffMe template, creating more only when needed and hiding any extras. The table is repositioned
 * one frame later through a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace UI
{
    public class DiamondInfoShow : MonoBehaviour
    {
        #region DiamondInfoShow Members

        public AdvenceListContent scrollContent;

        //buff提示框
        public GameObject goBuffs;
        public GameObject goFuncLocked;
        public GameObject goNoBuffTip;
        public BuffIcon buffMe;
        public UITable tableBuff;
        /// <summary>
        /// Pool of created icons; it only grows, and surplus entries are deactivated rather than
        /// destroyed.
        /// </summary>
        private List<BuffIcon> items = new List<BuffIcon>();

        public void UpdateListData()
        {
            // Copied into a List<object> because setData takes object items; DiamondItem casts
            // each back to PayOrderInfo.
            List<object> lstData = new List<object>();
            List<GameClient.PayOrderInfo> lstPay = GameClient.Client.IAP.GetOrderList();
            for (int i = 0; i < lstPay.Count; i++)
            {
                lstData.Add(lstPay[i]);
            }

            scrollContent.setData(lstData);

            UpdateBuffInfo();
        }

        void UpdateBuffInfo()
        {
            var buffInfos = GameClient.Client.Me.VIPLevel.Data.Buffs;
            // Exactly one of the three groups is active: locked when the VIP buff function is
            // locked, otherwise the tip when the buff list is null or empty, otherwise the icons.
            goFuncLocked.SetActive(!GameClient.Client.Buff.GetVipBuffFunc().Unlocked);
            goNoBuffTip.SetActive(GameClient.Client.Buff.GetVipBuffFunc().Unlocked && (buffInfos == null || buffInfos.Count <= 0));
            goBuffs.SetActive(GameClient.Client.Buff.GetVipBuffFunc().Unlocked && buffInfos != null && buffInfos.Count > 0);

            // A null buff list counts as zero, so the later loop hides every pooled icon.
            int buffCount = buffInfos == null ? 0 : buffInfos.Count;
            for (int i = 0; i < buffCount; i++)
            {
                // Existing icons are reactivated and refilled; indexes past the pool size create
                // new icons.
                if (i < items.Count)
                {
                    items[i].gameObject.SetActive(true);
                    items[i].SetData(buffInfos[i]);
                }
                else
                {
                    AddBuff(buffInfos[i], i);
                }
            }

            if (buffCount < items.Count)
            {
                for (int i = buffCount; i < items.Count; i++)
                {
                    items[i].gameObject.SetActive(false);
                }
            }

            // SetToInit waits one frame before Reposition, so the table lays out after this
            // frame's activations and new icons.
            StartCoroutine(SetToInit());
        }

        public IEnumerator SetToInit()
        {
            yield return null;

            tableBuff.Reposition();
        }

        void AddBuff(GameClient.BuffInfo info, int index)
        {
            // Each new icon is placed at x = index × icon width × 1.25 (for example, index 2 with
            // width 80 gives 200), before the table's Reposition.
            var temp = BuffIcon.Instantiate(buffMe, new Vector3(index * buffMe.imgIcon.width * 1.25f, 0, 0));
            temp.SetData(info);

            items.Add(temp);
        }

        #endregion DiamondInfoShow Members
    }
}
