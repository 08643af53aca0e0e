/*
 * ShowRank sets up five ShowRankItemInfo items under rankRoot, getting each one from UITools with
 * the list gathered from rankRoot and the itemPrefab.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class ShowRankInfo : MonoBehaviour
    {
        public GameObject rankRoot;
        public GameObject itemPrefab;

        private ShowRankItemInfo itemInfo;

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void ShowRank()
        {
            List<ShowRankItemInfo> tempItemInfo = UITools.GetCanUseItemList<ShowRankItemInfo>(rankRoot);
            for (int i = 0; i < 5; i++)
            {
                itemInfo = UITools.GetNewItemObj<ShowRankItemInfo>(tempItemInfo, rankRoot, itemPrefab);
                // Each item receives its loop index as a string, from "0" to "4".
                itemInfo.ShowInfo(i+"");
            }
        }


    }
}
