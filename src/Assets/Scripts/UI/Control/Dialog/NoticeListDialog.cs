/*
 * Shows the notice-type activities as a carousel, with one item per notice, one indicator dot per
 * notice, and an automatic advance every three seconds. The static Show fetches the list and
 * either opens the dialog or posts a tip when the list is empty. Enabling the dialog runs SetData,
 * which builds the items and dots once and starts the timer. ShowIndex is shared by the timer and
 * the next and previous calls; ShowPicByIndex wraps it and marks the shown notice as read.
 */
using System;
using System.Collections.Generic;
using GameClient;
using UnityEngine;

namespace UI
{
    public class NoticeListDialog : MonoBehaviour
    {
        /// <summary>
        /// Cached by Show and, while still null, by SetData; items and dots are built from it only
        /// on the first SetData after the component is created.
        /// </summary>
        private static List<ActivityInfo> Notices;

        public static NoticeListDialog instance;

        public GameObject goBottom; //底部状态栏

        public GameObject goPoint; //底部状态栏标签

        public GameObject goSelect; //底部状态栏标签

        public NoticeListItem item;

        /// <summary>
        /// NonSerialized keeps Unity from saving or restoring it; SetData sets it to -1 before the
        /// first show so that the first timer tick lands on 0.
        /// </summary>
        [NonSerialized]
        public int ShowIndex = 0;

        /// <summary>
        /// With no notices, this shows a tip built from the notice function's display name, unless
        /// isShowTip is false, instead of opening the dialog.
        /// </summary>
        public static void Show(bool isShowTip = true)
        {
            Notices = Client.Activity.GetActivityList(ActivityType.Notice);

            if (Notices.Count <= 0)
            {
                if (isShowTip)
                {
                    DialogRootController.instance.ShowTipDialog("当前无" + Client.Activity.GetFunc(ActivityType.Notice).DisplayName);
                }
            }
            else
            {
                DialogRootController.instance.ShowDialog(DialogType.NoticeList, false);
            }
        }

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Clears the static reference so it does not keep pointing at a destroyed component.
        /// </summary>
        void OnDestroy()
        {
            instance = null;
            isInited = false;
        }

        public void SetData()
        {
            if (null == Notices)
            {
                Notices = Client.Activity.GetActivityList(ActivityType.Notice);
            }
            
            // When the list is empty, the dialog closes itself and shows the same tip that Show
            // would.
            if (Notices.Count <= 0)
            {
                DialogRootController.instance.CloseDialog();
                DialogRootController.instance.ShowTipDialog("当前无" + Client.Activity.GetFunc(ActivityType.Notice).DisplayName);
            }
            else
            {
                // On the first run, -1 plus the first tick's increment gives index 0, and the
                // select control only shows with more than one notice; later runs only restart the
                // timer and keep ShowIndex, so the next tick moves one past the last shown notice.
                if (!isInited)
                {
                    ShowIndex = -1;
                    goSelect.SetActive(Notices.Count > 1);

                    InitItems();
                    InitPoints();

                    isInited = true;

                    StartShowPics();
                }
                else
                {
                    StartShowPics();
                }

            }
        }

        void OnEnable()
        {
            // This subscription pairs with the removal in OnDisable, so only an enabled dialog
            // reacts to back navigation.
            MainNGUIController.Instance.OnBack += OnBack;
            SetData();
        }

        void OnDisable()
        {
            MainNGUIController.Instance.OnBack -= OnBack;
            StopShowPics();
        }

        /// <summary>
        /// Re-runs SetData when navigation returns to the main menu with this dialog on top, which
        /// restarts the carousel.
        /// </summary>
        void OnBack(MainNGUIType last, MainNGUIType now)
        {
            if (now.menu == MenuType.Main && now.dialog == DialogType.NoticeList)
            {
                SetData();
            }
        }

        /// <summary>
        /// Indicator dots: index 0 is the goPoint template itself, and extra dots are copies under
        /// goBottom that are reused or hidden on later calls.
        /// </summary>
        List<UISprite> imgPoints = new List<UISprite>();

        void InitPoints()
        {
            if (null == Notices)
                return;

            if (imgPoints.Count == 0)
            {
                imgPoints.Add(goPoint.GetComponent<UISprite>());//添加一个默认标签
            }

            for (int i = 0; i < Notices.Count; i++)
            {
                if (i < imgPoints.Count)
                {
                    imgPoints[i].gameObject.SetActive(true);
                }
                else
                {
                    GameObject go = MainNGUIController.Instance.CopyGameObject(goBottom.transform, goPoint);
                    imgPoints.Add(go.GetComponent<UISprite>());
                }
            }

            // Hides surplus dots; for example, with 4 dots and 2 notices, dots 2 and 3 are hidden.
            if (Notices.Count < imgPoints.Count)
            {
                for (int i = Notices.Count; i < imgPoints.Count; i++)
                {
                    imgPoints[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Called by name through InvokeRepeating, so its name must match the strings in
        /// StartShowPics and StopShowPics.
        /// </summary>
        private void ShowPics()
        {
            ShowIndex++;

            ShowPicByIndex(ShowIndex);
        }

        public void ShowNextPic()
        {
            ShowIndex++;
            ShowPicByIndex(ShowIndex);
        }
        public void ShowPrePic()
        {
            ShowIndex--;
            ShowPicByIndex(ShowIndex);
        }
        public void StopShowPics()
        {
            if (IsInvoking("ShowPics"))
            {
                CancelInvoke("ShowPics");
            }
        }
        /// <summary>
        /// Cancels any running timer first so repeated SetData calls do not stack timers; the first
        /// tick fires at once (delay 0), then every 3 seconds.
        /// </summary>
        public void StartShowPics()
        {
            if (IsInvoking("ShowPics"))
            {
                CancelInvoke("ShowPics");
            }

            InvokeRepeating("ShowPics", 0, 3);
        }

        /// <summary>
        /// Wraps out-of-range indexes: with 3 notices, 3 becomes 0 and -1 becomes 2.
        /// </summary>
        public void ShowPicByIndex(int index)
        {
            if (index >= Notices.Count)
            {
                index = 0;
            }

            if (index < 0)
            {
                index = Notices.Count - 1;
            }

            for (int i = 0; i < items.Count; i++)
            {
                items[i].SetActive(i == index);
            }

            // Marks the shown notice as read the first time it appears.
            if (!Notices[index].IsRead)
            {
                Notices[index].Read();
            }

            for (int i = 0; i < imgPoints.Count; i++)
            {
                if (i == index)
                {
                    // The current dot is fully opaque; the others use the same colour at alpha 100
                    // of 255.
                    imgPoints[i].color = new Color32(215, 179, 148, 255);
                }
                else
                {
                    imgPoints[i].color = new Color32(215, 179, 148, 100);
                }
            }

            // Stores the wrapped index so the next increment or decrement continues from the
            // visible item.
            ShowIndex = index;
        }

        List<NoticeListItem> items = new List<NoticeListItem>();

        bool isInited = false;
        void InitItems()
        {
            if (null == Notices)
                return;

            //根据公告个数，实例化相应个数的Item
            for (int i = 0; i < Notices.Count; ++i)
            {
                // Each clone is parented beside the template item and reset to unit scale and zero
                // position, so all clones overlap and ShowPicByIndex shows only one of them.
                var go = Instantiate(item);
                go.transform.SetParent(item.transform.parent);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.gameObject.SetActive(true);
                go.SetItemData(Notices[i]);
                items.Add(go);
            }
        }
    }
}
