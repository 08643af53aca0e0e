/*
 * Shows the description and drop rewards of the chapter in UIInfo.ShowTrialChapter, and decides
 * whether the enter button is enabled. Each enable rebuilds the texts and the reward list, and
 * disabling clears the list. The enter button opens the level list only when the chapter is open
 * today and has plays left. Otherwise it shows a tip naming the condition that failed.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class TrialsMapInfoDialog : MonoBehaviour
    {
        public AdvenceListContent scrollContent;
        public UILabel labTitle;
        public UILabel labDescribe;

        public CommonButton butEnter;

        private TrialChapter data;

        #region 界面表现

        private void OnEnable()
        {
            SetData();
        }

        private void OnDisable()
        {
            scrollContent.ClearData();
        }

        #endregion

        #region 数据处理
        
        //数据刷新
        private void SetData()
        {
            data = UIInfo.ShowTrialChapter;
            labTitle.text = data.Name;
            labDescribe.text = data.Description;
            // The newline separates the description from the advice and the used-up note appended
            // after it.
            labDescribe.text += "\n";
            // The button is enabled only when both conditions hold. EnterButton checks the same
            // conditions again on click.
            if (data.TodayCanEnter && data.RemainPlayTimes > 0)
            {
                butEnter.IsEnable = true;
            }
            else
            {
                butEnter.IsEnable = false;
            }
            // Advice is appended in orange only when it is non-empty.
            if (data.Advice.Length > 0)
            {
                labDescribe.text += UIData.StrColorOrange + data.Advice;
            }
            if (data.RemainPlayTimes <= 0)
            {
                labDescribe.text += "(今日次数已用完)";
            }
            SetItemListInfo(data.GetDisplayDropItems());
        }

        //刷新奖励列表
        private void SetItemListInfo(List<ItemData> _list)
        {
            List<object> itemList = new List<object>();
            foreach (var item in _list)
            {
                itemList.Add(item);
            }
            scrollContent.setData(itemList);
        }
        
        #endregion

        #region 点击行为

        public void EnterButton()
        {
            // Writing the chapter back means TrialsLevelDialog.SetData reads this chapter when the
            // level list opens.
            UIInfo.ShowTrialChapter = data;
            if (data.TodayCanEnter && data.RemainPlayTimes > 0)
            {
                DialogRootController.instance.ShowDialog(DialogType.TrialsLevel, false);
            }
            else if (!data.TodayCanEnter)
            {
                DialogRootController.instance.ShowTipDialog("今日不可进入");
            }
            else if (data.RemainPlayTimes <= 0)
            {
                DialogRootController.instance.ShowTipDialog("今日次数已用完");
            }
        }

        #endregion
    }
}
