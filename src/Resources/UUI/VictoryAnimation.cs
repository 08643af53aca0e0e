/*
 * Plays the victory-screen reveal by switching on each entry in items in order, spaced by its time
 * value, and pauses while any dialog is open. Update uses runTime as the clock and nextTime as the
 * moment the next item may appear. currentIndex becomes -1 once the sequence ends. Enabling or
 * disabling the component hides all targets and rewinds the sequence. After the last item appears,
 * a win event is sent and, depending on game mode, a best-ranking dialog may follow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    public class VictoryAnimation : MonoBehaviour
    {
        //记录通关结算中的动画
        private float runTime;
        /// <summary>
        /// Running sum of the time values of the items already shown.
        /// </summary>
        private float nextTime;
        /// <summary>
        /// Index of the next item to show; -1 means finished, and Update then does nothing.
        /// </summary>
        private int currentIndex;
        public VictoryItem[] items;

        // 初始化数据
        private void OnEnable()
        {
            InitData();
        }
        //还原数据
        private void OnDisable()
        {
            InitData();
        }

        private void Update()
        {
            if (currentIndex >= 0 && MainNGUIController.Instance.CurrentDialogType == DialogType.None)
            {
                // The clock stops after an item whose time is 0, so that item holds the sequence
                // until its own target deactivates, as checked below.
                if (currentIndex == 0 || currentIndex > 0 && items[currentIndex - 1].time != 0)
                {
                    runTime += RealTime.deltaTime;
                }
                // Example with times 0.5, 0 and 1: item 0 appears on the first running frame and
                // nextTime becomes 0.5. Item 1 appears once runTime exceeds 0.5. Item 1 adds 0 and
                // stops the clock, so item 2 waits until item 1's target turns itself off.
                if (runTime > nextTime && currentIndex < items.Length)
                {
                    if ((currentIndex == 0) || (items[currentIndex - 1].time != 0) || ((items[currentIndex - 1].time == 0) && (items[currentIndex - 1].target.activeSelf == false)))
                    {
                        nextTime += items[currentIndex].time;
                        items[currentIndex].target.SetActive(true);
                        currentIndex++;
                    }
                }
                // An empty items array ends the sequence on the first frame with no dialog open.
                if (currentIndex >= items.Length)
                {
                    OnEndAnimation();
                    currentIndex = -1;
                }
            }
        }

        private void InitData()
        {
            runTime = 0.0f;
            nextTime = 0.0f;
            currentIndex = 0;
            foreach(VictoryItem item in items)
            {
                item.target.SetActive(false);
            }
        }

        //动画播放完毕
        private void OnEndAnimation()
        {
            Client.EventMgr.SendEvent(EventEnum.UI_GameOver_Win, new object[] { Client.Game.Mode, Client.Game.MapData.MapID, Client.Game.GameInfo.ClearRank });
            switch (Client.Game.Mode)
            {
                case GameMode.Arena:
                    // A non-positive old record means there was no earlier ranking; a smaller
                    // number is a better ranking.
                    if (Client.Arena.ArenaInfo.OldHistroyRanking <= 0 || Client.Arena.HistroyRanking < Client.Arena.ArenaInfo.OldHistroyRanking)
                    {
                        DialogRootController.instance.ShowDialog(DialogType.ArenaBestRanking);
                    }
                    break;
                case GameMode.Glory:
                    StartCoroutine(AfterShow());
                    break;

            }
        }

        public IEnumerator AfterShow()
        {
            yield return new WaitForSeconds(0.5f);
            // Deactivating this object runs OnDisable, which hides all items before the ranking
            // dialog opens.
            gameObject.SetActive(false);
            DialogRootController.instance.ShowDialog(DialogType.HonorgroundBestRanking);
            yield break;
        }

        [Serializable]
        public class VictoryItem
        {
            public GameObject target;
            /// <summary>
            /// Delay after this item appears before the next one may appear; 0 instead waits until
            /// target is deactivated.
            /// </summary>
            public float time;
        }
    }
}
