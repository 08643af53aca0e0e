/*
 * Shows the trial chapter held in UIInfo.ShowTrialChapter as a list of levels, with its stamina
 * cost and remaining plays. Enabling the dialog reads the chapter, fills the labels and builds the
 * list from the chapter's trials. While the dialog stays enabled, coming back to it through
 * MainNGUIController.OnBack rereads the chapter and only refreshes the items already in the list.
 * Disabling it clears the list and resets needSetList, so the next enable rebuilds the list.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class TrialsLevelDialog : MonoBehaviour
    {
        public AdvenceListContent scrollContent;//关卡列表

        public UILabel labStaminaCost;                //进入消耗体力
        public UILabel labFightTimes;               //剩余次数

        public Color32 nowColor;    //当前数值颜色
        public Color32 totalColor;    //总数值颜色

        private TrialChapter data;                  //选择章节

        /// <summary>
        /// Stays true until the first SetData after an enable. SetData uses it to choose between
        /// rebuilding the list and refreshing its items.
        /// </summary>
        private bool needSetList = true;
    
        #region 界面表现

        private void OnEnable()
        {
            MainNGUIController.Instance.OnBack += UpdateData;
            SetData();
            needSetList = false;
        }

        private void OnDisable()
        {
            MainNGUIController.Instance.OnBack -= UpdateData;
            scrollContent.ClearData();
            needSetList = true;
        }

        //界面切换刷新数据
        private void UpdateData(MainNGUIType last, MainNGUIType now)
        {
            // Transitions whose previous dialog is None are skipped, so only a return from another
            // dialog triggers a refresh.
            if (now.dialog == DialogType.TrialsLevel && last.dialog != DialogType.None)
            {
                SetData();
            }
        }

        #endregion

        #region 数据刷新

        //刷新数据信息
        void SetData()
        {
            data = UIInfo.ShowTrialChapter;
            labStaminaCost.text = data.EnterStamina.ToString();
            // Shows remaining over limit in two colours: for example, 2 and 5 give "2/5次".
            labFightTimes.text = UIData.ColorText(data.RemainPlayTimes.ToString(), nowColor) + "/" + UIData.ColorText(data.PlayLimit.ToString(), totalColor) + "次";
            if (needSetList)
            {
                SetItemListInfo(data.Trials);
            }
            else
            {
                scrollContent.RefreshItemData();
            }
        }

        //设置关卡信息列表
        private void SetItemListInfo(SortedList<int, TrialInfo> _list)
        {
            List<object> objectList = new List<object>();
            foreach (var item in _list.Values)
            {
                objectList.Add(item);
            }
            scrollContent.setData(objectList);
        }

        #endregion
    }
}
