/*
 * Shows the player's glory battle log each time the dialog is enabled. It fetches the log from the
 * Glory service and either fills the scroll list or shows the empty placeholder.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /* CS.UI.GloryLogDialog */
    public class GloryLogDialog : MonoBehaviour
    {

        public GameObject goNoInfo;
        public GameObject goContent;
        public AdvenceListContent scrollContent;//Log滚动区

        private void OnEnable()
        {
            GameClient.Client.Glory.GetBattleLog((ret, logList)=> {
                // A failed call, a null list and an empty list all lead to the same "no info"
                // state.
                if (ret && logList != null && logList.Count > 0)
                {
                    goNoInfo.SetActive(false);
                    goContent.SetActive(true);
                    SetListData(logList);
                }
                else
                {
                    goNoInfo.SetActive(true);
                    goContent.SetActive(false);
                }
            });
        }

        void SetListData(List<GameClient.GloryBattleLog> logList)
        {
            // The scroll content takes a list of object, so the typed log entries are copied into
            // one.
            List<object> tempList = new List<object>();
            for (int i = 0; i < logList.Count; i++)
            {
                tempList.Add(logList[i]);
            }
            scrollContent.setData(tempList);
        }

    }
}
