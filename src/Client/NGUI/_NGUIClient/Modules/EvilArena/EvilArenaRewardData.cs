/*
 * Shows three reward amounts in stonLabel, coinLabel and diamoLabe, chosen by item type from the
 * evil arena's reward list. Setting IsEnabel calls OnEnable or OnDisable by hand, and Unity also
 * calls them when the component is enabled or disabled. OnEnable refreshes the labels from
 * Client.EvilArena.EvilArenaInfo.Rewards and subscribes OnMenuBack to
 * MainNGUIController.Instance.OnBack, and OnDisable unsubscribes it. Each enable adds one handler
 * and each disable removes one, so the two calls need to stay paired.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using XPlugin.Data.Json;



namespace GameClient
{
    public class EvilArenaRewardData : MonoBehaviour 
        
    {
        public UILabel stonLabel;
        public UILabel coinLabel;
        public UILabel diamoLabe;
        /// <summary>
        /// Holds one entry per fixed key ("StonReward", "CoinReward", "DiamoReward") and keeps it
        /// across calls; each SetRewardData call overwrites the entries.
        /// </summary>
        private Dictionary<string, RewardItemInfo> rewards = new Dictionary<string, RewardItemInfo>();
        private bool isEnabel;
        public bool IsEnabel
        {
            get
            {
                return isEnabel;
            }
            set
            {
                isEnabel = value;
                if (isEnabel)
                {
                    OnEnable();
                }
                else
                {
                    OnDisable();
                }
            }
        }

        void OnEnable()
        {
            SetRewardData(Client.EvilArena.EvilArenaInfo.Rewards);
            UI.MainNGUIController.Instance.OnBack += OnMenuBack;
        }

        void OnDisable()
        {
            UI.MainNGUIController.Instance.OnBack -= OnMenuBack;
        }
        public void SetRewardData(List<RewardItemInfo> rewardList)
        {
            // A list with fewer than three entries returns early and leaves the labels as they
            // were.
            if (rewardList.Count<3)
            {
                return;
            }
            RewardItemInfo stonRewardInfo = null;
            RewardItemInfo coinRewardInfo = null;
            RewardItemInfo diamoRewardInfo = null;

            // Scans in list order and overwrites a slot each time its type appears again, stopping
            // once all three slots are filled. For example, in [Gold a, Gold b, BotCoin, Gem] the
            // coin slot ends up holding b.
            foreach (RewardItemInfo item in rewardList)
            {
                if (item.Data.ItemType == ItemType.BotCoin)
                {
                    stonRewardInfo = item;
                }
                else if (item.Data.ItemType == ItemType.Gold)
                {
                    coinRewardInfo = item;
                }
                else if (item.Data.ItemType == ItemType.Gem)
                {
                    diamoRewardInfo = item;
                }
                if (stonRewardInfo!=null&&coinRewardInfo!=null&&diamoRewardInfo!=null)
                {
                    break;
                }


            }
            // Adds the key on first use and replaces its value afterwards, so the dictionary never
            // holds more than these three keys.
            if (!rewards.ContainsKey("StonReward"))
            {
                rewards.Add("StonReward", stonRewardInfo);
            }
            else
            {
                rewards["StonReward"] = stonRewardInfo;
            }
            if (!rewards.ContainsKey("CoinReward"))
            {
                rewards.Add("CoinReward", coinRewardInfo);
            }
            else
            {
                rewards["CoinReward"] = coinRewardInfo;
            }
            if (!rewards.ContainsKey("DiamoReward"))
            {
                rewards.Add("DiamoReward", diamoRewardInfo);
            }
            else
            {
                rewards["DiamoReward"] = diamoRewardInfo;
            }
            // If a list of three or more entries lacks one of the types, that slot is stored as
            // null and reading its Amount throws. The int cast drops any fractional part before
            // display.
            stonLabel.text = ((int)rewards["StonReward"].Amount).ToString();
            coinLabel.text = ((int)rewards["CoinReward"].Amount).ToString();
            diamoLabe.text=((int)rewards["DiamoReward"].Amount).ToString();

        }
        public void SetRewardData(JArray jArray)
        {
            
            foreach (JToken item in jArray)
            {
                
            }
        }
        void OnMenuBack(UI.MainNGUIType last, UI.MainNGUIType now)
        {
        }
    }
}
