/*
 * Requests the arena battle log each time the dialog is enabled, then shows either the log list or
 * an empty placeholder.
 */
using UnityEngine;
using System.Collections.Generic;


namespace UI
{
    public class ArenaLogDialog : MonoBehaviour
    {
        public AdvenceListContent scrollContent;
        public GameObject goNoInfo;
        public GameObject goContent;

        void OnEnable()
        {
            GameClient.Client.Arena.GetBattleLog((ret, logList) => 
            {
                // A failed request, a null list and an empty list all show the no-info
                // placeholder.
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

        void SetListData(List<GameClient.ArenaBattleLog> logList)
        {
            // setData takes a List<object>, so the entries are copied one by one into a new list.
            List<object> objList = new List<object>();
            for (int i = 0; i < logList.Count; i++)
            {
                objList.Add(logList[i]);
            }
            scrollContent.setData(objList);
        }
    }
}
