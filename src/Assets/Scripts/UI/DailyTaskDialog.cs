/*
 * Shows the daily tasks in a scrolling list. While enabled it listens to the opening effect's
 * onDone and to the main controller's OnBack. onDone fills the list from Client.Task's daily
 * tasks, and coming back to the daily task dialog refreshes the items already shown. Disabling
 * removes both handlers and clears the list, so re-enabling never subscribes them twice.
 */
using GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class DailyTaskDialog : MonoBehaviour
    {
        public static DailyTaskDialog instance;

        public AdvenceListContent scrollContent;
        
        public UIEffectDialog uieffect;
        
        private bool isIEnum;

        void Awake()
        {
            instance = this;
            isIEnum = true;
        }

        void OnEnable()
        {
			uieffect.onDone += UpdateTaskInfo;
			MainNGUIController.Instance.OnBack += OnBack;
            
            // Fills at once only if a fill already happened and isIEnum was not reset since;
            // otherwise the list waits for the effect's onDone.
            if (isIEnum == false)
            	UpdateTaskInfo();
        }

        void OnDisable()
        {
            isIEnum = true;
			uieffect.onDone -= UpdateTaskInfo;
			MainNGUIController.Instance.OnBack -= OnBack;
			
            scrollContent.ClearData();
        }
		
		private void OnBack(MainNGUIType _last, MainNGUIType _now)
		{
			if (_now.dialog == DialogType.DailyTask)
			{
				scrollContent.RefreshItemData();
			}
		}

        public void UpdateTaskInfo()
        {
			List<TaskInfo> tasklist = Client.Task.GetDisplayTask(TaskMode.DailyTask);
			
			List<System.Object> tempList = new List<System.Object>();
			for (int i = 0, j = tasklist.Count; i < j; i++)
			{
				tempList.Add(tasklist[i]);
			}
			
			// isIEnum is true only for the first fill after Awake or OnDisable; every later fill
			// passes false.
			scrollContent.setData(tempList, isIEnum);
			isIEnum = false;
        }

    }
}
