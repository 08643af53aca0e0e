/*
 * Draws the chest row over the event's score bar. UpdateInfo must run first: it reads the reward
 * list from the loaded event and takes the highest reward Score as the bar's full value. It then
 * rebuilds one LimitHeroBoxItem per reward, placed along transBar by its share of that maximum.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class LimitHrBoxReward : MonoBehaviour
    {
        public UIProgressBar proBar;
        public UISprite transBar;
        public Transform boxItems;

        private List<LimitHrRewardItem> rewardItems;
        private List<GameObject> goList = new List<GameObject>();

        private int maxScore;

        public void UpdateInfo()
        {
            rewardItems = Client.LimitHero.limitHeroInfo.rewardItems;
            maxScore = GetMaxScore();
            UpdateRewardItems();
        }

        private int GetMaxScore()
        {
            int score = 0;
            foreach (var item in rewardItems)
            {
                if(item.Score > score)
                {
                    score = item.Score;
                }
            }
            return score;
        }

        public void UpdateRewardItems()
        {
            // An empty reward list leaves any earlier chests on screen; otherwise every old clone
            // is destroyed before new ones are made.
            if (rewardItems.Count > 0)
            {
                if (goList.Count > 0)
                {
                    foreach (GameObject go in goList)
                    {
                        Destroy(go);
                    }
                    goList.Clear();
                }
                InstantiateItems();
            }
        }

        private void InstantiateItems()
        {
            float rateOfBar = 0;
            // Example: rewards at 100, 200 and 400 with MyScore 300 give maxScore 400 and a bar
            // value of 0.75.
            proBar.value = (float)Client.LimitHero.limitHeroInfo.MyScore / (float)maxScore;

            foreach (LimitHrRewardItem item in rewardItems)
            {
                // With maxScore 0, rateOfBar stays 0 and every chest sits at the bar's start.
                if(maxScore > 0)
                {
                    rateOfBar = (float)item.Score / (float)maxScore;
                }

                Object obj = MainNGUIController.Instance.LoadMenuAsObject("LimitHeroBoxItem");
                GameObject clone = Instantiate(obj) as GameObject;
                if (clone != null)
                {
                    LimitHeroBoxItem boxItem = clone.GetComponent<LimitHeroBoxItem>();
                    boxItem.transform.SetParent(boxItems.transform);
                    boxItem.transform.localScale = Vector3.one;
                    // x is the reward's fraction of the bar times the bar's width; with width 800,
                    // the chests above land at 200, 400 and 800.
                    boxItem.transform.localPosition = new Vector3(rateOfBar * transBar.localSize.x, 0, 0);
                    boxItem.SetData(item);
                    // Kept so the next rebuild can destroy it.
                    goList.Add(boxItem.gameObject);
                }
            }
        }
    }
}
