/*
 * Shows a dialog listing reward items. On enable it fills the title and tip from UIInfo, plays a
 * sound, loads UIInfo.ShowRewardItemInfoList into the scroll content and sizes the background. The
 * first fill after a close or an OK press starts a coroutine that calls OnUIGet on each reward.
 * The isShowOnGet flag stops that call from repeating until then. While enabled it listens to the
 * controller's OnClose event, and closing the GetItem dialog clears the shared list and the scroll
 * content.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class GetItemDialog : MonoBehaviour
    {
        public static GetItemDialog instance;
        public AdvenceListContent scrollContent;
        public UIWidget widBK;
        public UIProgressBar bar;
        public UILabel labTitle;
        public UILabel labTip;

        private List<RewardItemInfo> listReward = new List<RewardItemInfo>();
        private float maxCount = 2f;
        private float minHeight = 320f;
        private bool isShowOnGet = true;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            labTitle.text = UIInfo.GetItemDialogTitle;
            labTip.text = UIInfo.GetItemDialogTip;

            //special sound effect.
            AudioController.Instance.SetAudio(AudioName.Audio_Get_Reward, false, AudioState.Play);
            //special sound effect.

            SetListData(UIInfo.ShowRewardItemInfoList);
            MainNGUIController.Instance.OnClose += OnClose;
        }
        void OnDisable()
        {
            // Restores the default tip text, so a tip a caller sets in UIInfo before opening lasts
            // for one showing only.
            UIInfo.GetItemDialogTip = "恭喜您已获得以下物品：";
            MainNGUIController.Instance.OnClose -= OnClose;
        }
        void OnClose(MainNGUIType close, MainNGUIType show)
        {
            if (close.dialog == DialogType.GetItem)
            {
                UIInfo.ShowRewardItemInfoList = null;
                scrollContent.ClearData();
                isShowOnGet = true;
            }
        }

        public void GetItemDialogButtonOK()
        {
            isShowOnGet = true;
            DialogRootController.instance.CloseDialog();
        }

        void SetListData(List<RewardItemInfo> list)
        {
            if (list == null)
            {
                Debug.LogError("************* Reward List is null ! ************");
                return;
            }

            listReward = list;

            List<object> il = new List<object>();

            foreach (var item in list)
            {
                il.Add(item);
            }

            scrollContent.setData(il);
            // Shifts the list left by half the width of the first row so the row is centered; with
            // rowCount 5, cellWidth 100 and 3 items the shift is -(3-1)*100/2 = -100.
            scrollContent.transform.SetLocalPositionX(-(Mathf.Clamp(il.Count, 0, scrollContent.rowCount) - 1) * scrollContent.cellWidth / 2);

            InitListHeight(list.Count);

            // Only the first fill since the flag was last reset starts the OnUIGet pass.
            if (isShowOnGet)
            {
                isShowOnGet = false;
                StartCoroutine(CheckGetItem());
            }
        }

        private void InitListHeight(int count)
        {
            // Height covers at most two rows plus the tip label; with rowCount 5, cellHeight 150
            // and a 40-high tip, 7 items give ceil(1.4)=2 rows, so 340, while 3 items give 190 and
            // are raised to the 320 minimum below.
            widBK.height = (int)(Mathf.Clamp(Mathf.CeilToInt((float)count / (float)scrollContent.rowCount), 0f, maxCount) * scrollContent.cellHeight + labTip.height);
            if (widBK.height < minHeight)
            {
                widBK.height = (int)minHeight;
            }
            bar.value = 0f;
        }

        /// <summary>
        /// Runs OnUIGet after a short delay, over listReward, which keeps its reference after
        /// OnClose nulls the shared UIInfo list.
        /// </summary>
        IEnumerator CheckGetItem()
        {
            yield return new WaitForSeconds(0.05f);
            foreach (var item in listReward)
            {
                item.OnUIGet();
            }
        }
    }
}
