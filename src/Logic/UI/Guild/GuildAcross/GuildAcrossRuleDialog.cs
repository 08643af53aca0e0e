/*
 * Fills the rules dialog each time it is enabled. It sets the title, the per-player fight limit
 * and three rows of reward slots. Each row is filled slot by slot from the reward list of its
 * stage.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class GuildAcrossRuleDialog : MonoBehaviour
    {
        public UILabel txtTitle;
        public UILabel fightTimes;
        public ArenaRewardItem[] firstRewards;
        public ArenaRewardItem[] againRewards;
        public ArenaRewardItem[] finalRewards;
        void OnEnable()
        {
            SetData();
        }
        public void SetData() 
        {
            txtTitle.text = "跨服"+ Client.Guild.GetFunc().DisplayName + "战规则";
            // The fight limit is followed by " 局。" (rounds).
            fightTimes.text = Client.Me.Guild.GuildAcrossFight.FightLimit + " 局。";

            for (int i = 0; i < firstRewards.Length; i++)
            {
                // Slot i shows entry i of the stage's reward list. The list is fetched again for
                // each slot and must have at least as many entries as the slot array.
                firstRewards[i].SetItemData((Client.Guild.GetGuildAcrossFightRewardsByStage(GuildAcrossFightRewardStage.First))[i].Items);
            }

            for (int i = 0; i < againRewards.Length; i++)
            {
                againRewards[i].SetItemData((Client.Guild.GetGuildAcrossFightRewardsByStage(GuildAcrossFightRewardStage.Again))[i].Items);
            }

            for (int i = 0; i < finalRewards.Length; i++)
            {
                finalRewards[i].SetItemData((Client.Guild.GetGuildAcrossFightRewardsByStage(GuildAcrossFightRewardStage.Final))[i].Items);
            }
        }
    }
}
