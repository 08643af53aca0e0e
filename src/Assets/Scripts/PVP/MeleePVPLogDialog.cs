/*
 * Requests the battle log each time the dialog is enabled. In the callback it either fills the
 * list or shows the empty-state object instead of the content.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class MeleePVPLogDialog : MonoBehaviour
    {
        public AdvenceListContent scrollContent;
        public GameObject goNoInfo;
        public GameObject goContent;

        private void OnEnable()
        {
            Client.Melee.GetBattleLog((ret, logList) =>
            {
                // A failed request, a null list and an empty list all end in the same no-info
                // view.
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

        private void SetListData(List<MeleeBattleLog> logList)
        {
            List<object> tempList = new List<object>();

            for (int i = 0; i < logList.Count; i++)
            {
                tempList.Add(logList[i]);
            }

            scrollContent.setData(tempList);
        }
    }
}
