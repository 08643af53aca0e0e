/*
 * Shows the cross-server guild fight history and switches between the player's own log and the
 * whole guild's log. Each view is fetched from the client, and its flag is flipped only when the
 * fetch succeeds. The list is then passed to the scroll content with a date marker before each new
 * day. When the list is null or empty, the content area is swapped for a "no info" placeholder.
 */
using GameClient;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class GuildAcrossLogBoard : MonoBehaviour
    {
        /// <summary>
        /// This flag is static, so every instance of the board shares it and it keeps its value
        /// between enables.
        /// </summary>
        protected static bool isShowMyLog = true;

        public AdvenceListContent scrollContent;
        public GameObject goNoInfo;
        public GameObject goContent;
        public CommonButton btnMyLog;
        public CommonButton btnGuildLog;
        public UILabel txtScore;
        public UILabel txtWinCountMax;
        
        private void OnEnable()
        {
            // Opening the board always loads the player's own log, whichever view was shown last.
            Client.Me.Guild.GuildAcrossFight.GetMyFightLog((ret, logs) =>
            {
                if (ret)
                {
                    isShowMyLog = true;
                    SetData(logs);
                }
            });

        }
        public void SetData(List<GuildAcrossFightLog> logList) 
        {
            if (logList != null && logList.Count > 0)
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
        }
        private void SetListData(List<GuildAcrossFightLog> logList)
        {
            //刷新Log
            List<object> list = new List<object>();
            // Starting at -1 means the first log always gets a marker, because DayOfYear is never
            // below 1.
            int tempDay = -1;
            foreach (GuildAcrossFightLog log in logList)
            {
                // A marker is added whenever DayOfYear changes between neighbouring logs. For
                // example, logs on days 120, 120 and 121 produce [time, log, log, time, log].
                if (log.Time.ToDateTime().DayOfYear != tempDay)
                {
                    tempDay = log.Time.ToDateTime().DayOfYear;
                    // The raw Time value is added as a long, and GuildAcrossLogItem draws it as a
                    // stage header instead of a log row.
                    list.Add(log.Time);//time
                }
                list.Add(log);
            }

            scrollContent.setData(list);

            // Exactly one of the two buttons has IsEnable set, and it is the one for the view now
            // shown.
            btnMyLog.IsEnable = isShowMyLog;
            btnGuildLog.IsEnable = !isShowMyLog;
        }

        public void MyLogButton() 
        {
            // Asking again for the view already shown is ignored, so no new request is sent.
            if (isShowMyLog) return;

            // If the request fails, neither the flag nor the list changes.
            Client.Me.Guild.GuildAcrossFight.GetMyFightLog((ret, logs) =>
            {
                if (ret)
                {
                    isShowMyLog = true;
                    SetData(logs);
                }
            });
        }
        public void GuildLogButton() 
        {
            if (!isShowMyLog) return;

            Client.Me.Guild.GuildAcrossFight.GetFightLog((ret, logs) =>
            {
                if (ret)
                {
                    isShowMyLog = false;
                    SetData(logs);
                }
            });
        }
    }
}
