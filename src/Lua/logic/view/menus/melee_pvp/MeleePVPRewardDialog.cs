/*
 * Fills the melee PVP result dialog from UIInfo.ShowMeleeInfo each time the object is enabled. The
 * shown values are read fresh on every enable, so that shared info must be set before the dialog
 * opens.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// PVP竞技场结算框
    /// </summary>
    public class MeleePVPRewardDialog : MonoBehaviour
    {
        public UILabel labTodayBest;
        public UILabel labThisScore;
        public UILabel labChange;
        public UILabel labReward;
        public UILabel labCoin;
        public UISprite sprChange;

        private void OnEnable()
        {
            SetData();
        }

        private void SetData()
        {
            labTodayBest.text = UIInfo.ShowMeleeInfo.OldHighScore.ToString();

            // The two bonuses are cast to int and summed. For example, a score of 120 with bonuses
            // 20 and 5 shows "120 + 25" with labChange visible. A sum of 0 or less shows only
            // "120" and hides labChange.
            int winmore = (int)UIInfo.ShowMeleeInfo.ThisWinBonus + (int)UIInfo.ShowMeleeInfo.ThisBonus;
            labThisScore.text = UIInfo.ShowMeleeInfo.ThisScore.ToString();
            if (winmore > 0)
            {
                labThisScore.text += " + " + winmore.ToString();
                labChange.alpha = 1f;
            }
            else
            {
                labChange.alpha = 0;
            }

            labReward.text = UIInfo.ShowMeleeInfo.GetMeleeCoin.ToString();
            labCoin.text = UIInfo.ShowMeleeInfo.GetGold.ToString();
        }
    }
}
