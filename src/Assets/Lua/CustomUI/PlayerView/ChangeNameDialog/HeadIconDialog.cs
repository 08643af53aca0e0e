/*
 * Each enable fills the head-icon scroll list from UIInfo.ShowSpriteData, and each disable clears
 * it, so the list shows whatever the opener set just before showing it.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;
using UI;

namespace UI
{
    public class HeadIconDialog : MonoBehaviour
    {
        public AdvenceListContent scrollContent = null;
    
        // Use this for initialization
        void Start()
        {
        }

        void OnEnable()
        {
            SetHeadListData();
        }

        void OnDisable()
        {
            scrollContent.ClearData();
        }

        public void SetHeadListData()
        {
            List<object> datas = new List<object>();
           List<SpriteData> allDatas = UIInfo.ShowSpriteData;
           for (int i = 0; i < allDatas.Count; i++)
           {
               // Null entries are skipped, so a list of 5 with 1 null shows 4 icons.
               if (allDatas[i] != null)
               {
                   datas.Add(allDatas[i]);
               }
           }

           scrollContent.setData(datas);
        }
    }
}
