/*
 * Lists the client's guide entries in a scroll list. The list is filled when the UIEffectDialog
 * raises onDone, or at once on enable if an update already ran since the last disable. OnDisable
 * clears the list and resets the first-update flag, and setData receives that flag.
 */
using GameClient;
using System.Collections.Generic;

namespace UI
{
    public class GuideDialog : UnityEngine.MonoBehaviour
    {
        public AdvenceListContent scrollContent;

        public UIEffectDialog uieffect;

        // 是否第一次更新
        private bool isIEnum = true;

        void OnEnable()
        {
            uieffect.onDone += UpdateTaskInfo;
            if (!isIEnum)
            {
                UpdateTaskInfo();
            }
        }

        void OnDisable()
        {
            scrollContent.ClearData();
            isIEnum = true;
        }

        public void UpdateTaskInfo()
        {
            List<GuideData> guideData = Client.Guide.GuideList;

            List<object> data = new List<object>();
            for (int i = 0, imax = guideData.Count; i < imax; ++i)
            {
                data.Add(guideData[i]);
            }

            scrollContent.setData(data, isIEnum);

            isIEnum = false;
        }
    }
}
