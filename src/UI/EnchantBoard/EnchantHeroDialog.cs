/*
 * Fills a scrolling hero list with the player's heroes, skipping null entries, each time the
 * dialog is enabled, and clears the list on disable so the next opening rebuilds it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    public class EnchantHeroDialog : MonoBehaviour
    {
        public AdvenceListContent scrollContent;

        void OnEnable()
        {
            SetHeroListData();
        }

        void OnDisable()
        {
            scrollContent.ClearData();
        }

        public void SetHeroListData()
        {
            List<object> listData = new List<object>();
            List<GameClient.HeroInfo> heroList = GameClient.Client.Me.GetMyHeros();
            for (int i = 0; i < heroList.Count; i++)
            {
                if (heroList[i] != null)
                    listData.Add(heroList[i]);
            }
            scrollContent.setData(listData);
        }

    }
}
