/*
 * Shows the batch size, with its gem cost and gold reward, each time the confirmation dialog is
 * enabled.
 */
using UnityEngine;

namespace UI
{
    public class GoldContinueDialog : MonoBehaviour
    {
        public UILabel labUseCount;
        public UILabel labGemCount;
        public UILabel labGoldCount;

        void Start()
        {
            
        }
        void OnEnable()
        {
            // Filled in OnEnable rather than Start, so the figures follow the current batch count
            // every time the dialog reopens.
            labUseCount.text = GameClient.Client.Alchemy.BatchUseCount.ToString();
            labGemCount.text = "x" + GameClient.Client.Alchemy.GetGemCost(GameClient.Client.Alchemy.BatchUseCount);
            labGoldCount.text = "x" + GameClient.Client.Alchemy.GetGoldReward(GameClient.Client.Alchemy.BatchUseCount);
            
        }

    }
}
