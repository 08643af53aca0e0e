/*
 * Drives the gift-package list panel. While it is enabled, it mirrors the gift-package notify mark
 * onto a red-point object. On each enable it asks Client.GiftPackage for pending rewards, shows
 * them in the GetItem dialog and refreshes the visible rows. UpdateListData fetches the package
 * list and feeds it to the scroll content, toggling an empty placeholder.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using UI;
using GameClient;



namespace UI
{
    public class GiftInfoShow : MonoBehaviour 
    {
        public GameObject goRedPoint = null;

        public GameObject goEmpty = null;

        public AdvenceListContent scrollContent = null;

        /// <summary>
        /// This subscription is paired with the unsubscribe in OnDisable, so the handler is not
        /// left attached to the shared mark after the panel is disabled.
        /// </summary>
        private void OnEnable()
        {
            Client.GiftPackage.NotifyMark.OnChange += SetRedPoint;
            Client.GiftPackage.GetReward(delegate(bool ret,List<RewardItemInfo> reward)
            {
                if(ret && reward != null)
                {
                    UIInfo.GetItemDialogTitle = "商城礼包";
                    UIInfo.ShowRewardItemInfoList = reward;
                    DialogRootController.instance.ShowDialog(DialogType.GetItem);
                    RefreshListData();
                }
            });
        }

        private void OnDisable()
        {
            Client.GiftPackage.NotifyMark.OnChange -= SetRedPoint;
        }

        void SetRedPoint(bool isShow)
        {
            if (goRedPoint != null)
                goRedPoint.SetActive(isShow);
        }

        public void UpdateListData(Action<bool> onDone = null)
        {
            // The placeholder stays on until a successful reply arrives; after a failed reply it
            // remains visible and the list is not reset.
            goEmpty.SetActive(true);
            Client.GiftPackage.GetList(delegate(bool ret)
            {
                if(ret)
                {
                    // setData takes a List<object>, so the packages are copied into a new list of
                    // that type.
                    List<object> packageList = new List<object>();
                    List<GiftPackage> datalist = Client.GiftPackage.PackageList(false);
                    for (int i = 0; i < datalist.Count; i++)
                    {
                        packageList.Add(datalist[i]);
                    }
                    scrollContent.setData(packageList);
                    goEmpty.SetActive(packageList.Count <= 0);
                }

                if (onDone != null)
                    onDone(ret);
            }); 
        }

        public void RefreshListData()
        {
            scrollContent.RefreshItemData();
        }
    }
}
