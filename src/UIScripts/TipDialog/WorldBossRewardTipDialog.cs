/*
 * Tip dialog that lists the rewards the player would get at their current world boss ranking. Each
 * enable reads the current reward, fills the list, centers it and sizes the background. Each
 * disable resets the size and clears the list.
 */
using GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class WorldBossRewardTipDialog : MonoBehaviour
    {

        public AdvenceListContent scrollContent;

        public UIWidget widBK;
        public UILabel labTip;

        private float maxCount = 2;
        private float initHeight = 70;
        private float minHeight = 360;

        public UIProgressBar bar;

        void OnEnable()
        {
            SetListData(UIInfo.ShowWorldBossInfo.GetNowReward());
        }

        void OnDisable()
        {
            InitListHeight(0);
            scrollContent.ClearData();
        }

        private void SetListData(BossReward reward)
        {
            // With no reward only the tip text changes, and the list stays as OnDisable left it:
            // empty, at minimum height.
            if (reward == null)
            {
                labTip.text = "\n当前无奖励";
                return;
            }
            else
            {
                labTip.text = "\n当前排名您可获得以下奖励：\n[c][900000]（奖励在活动结束后发放）[-][/c]";
            }
            var list = reward.Rewards;
            List<object> objList = new List<object>();
            foreach (var item in list)
            {
                objList.Add(item);
            }
            scrollContent.setData(objList);
            // Centers a single row with x = -(min(count, rowCount) - 1) × cellWidth / 2. For
            // example, 2 items with cellWidth 100 shift the list by -50.
            scrollContent.transform.SetLocalPositionX(-(Mathf.Clamp(objList.Count, 0, scrollContent.rowCount) - 1) * scrollContent.cellWidth / 2);
            InitListHeight(list.Count);
        }

        private void InitListHeight(int count)
        {
            // Height is ceil(count / rowCount) rows, capped at maxCount, times cellHeight, then
            // raised to minHeight. For example, 5 items with rowCount 4 and cellHeight 120 give 2
            // rows and 240, which is raised to 360.
            widBK.height = (int)(Mathf.Clamp(Mathf.CeilToInt((float)count / scrollContent.rowCount), 0, maxCount) * scrollContent.cellHeight);
            if (widBK.height < minHeight)
            {
                widBK.height = (int)minHeight;
            }
            bar.value = 0;
        }
    }
}
