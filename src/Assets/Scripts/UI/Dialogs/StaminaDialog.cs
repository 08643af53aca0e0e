/*
 * Stamina panel: OnEnable fills values that stay fixed while it is open, and Update refreshes
 * current stamina, the restore timers, the daily buy count and the buy section every frame from
 * Client.Me.Stamina.
 */
using UnityEngine;
using GameClient;
using UI;

namespace UI
{
    public class StaminaDialog : MonoBehaviour
    {
        public UILabel labCurrentStamina;
        public UILabel labNextTime;
        public UILabel labAllTime;
        public UILabel labGapTime;
        public UILabel labBuyCount;
        public UILabel labTip;
        public GameObject goCost;
        public UILabel labCost;
        public UILabel labStaCount;
        public UILabel labButTip;
        public UILabel labBonusTip;

        void OnEnable()
        {
            var bouns = Client.Me.Stamina.Bonus;
            // RestoreTime is divided by 60 to give minutes, e.g. 360 shows 6.
            this.labGapTime.text = (Client.Me.Stamina.RestoreTime / 60) + "分钟";
            // The bonus tip appears only when the multiplier is above 1.
            labBonusTip.gameObject.SetActive(bouns > 1);
            labBonusTip.text = "当前购买" + bouns + "倍";
        }

        void Update()
        {
            // When stamina is above the cap, the current value is shown in a different colour from
            // the cap.
            if (Client.Me.Stamina.NowValue > Client.Me.Stamina.MaxValue)
                this.labCurrentStamina.text = "[1E90FF]" + Client.Me.Stamina.NowValue + "[-][41B400]/"
                                          + Client.Me.Stamina.MaxValue + "[-]";
            else
            {
                this.labCurrentStamina.text = "[41B400]" + Client.Me.Stamina.NowValue + "/" + Client.Me.Stamina.MaxValue
                                              + "[-]";
            }
            // At or above the cap, both timers show a full-stamina message in place of countdowns.
            if (Client.Me.Stamina.NowValue < Client.Me.Stamina.MaxValue)
            {
                this.labNextTime.text = CommonUtil.GetSimpleFormatTime(Client.Me.Stamina.RestoreNextTime);
                this.labAllTime.text = CommonUtil.GetSimpleFormatTime(Client.Me.Stamina.RestoreAllTime);
            }
            else
            {
                this.labNextTime.text = "体力已满";
                this.labAllTime.text = "体力已满";
            }
            this.labBuyCount.text = Client.Me.Stamina.TodayBuyTimes + "/" +
                                    Client.Me.Stamina.BuyLimit;

            var state = Client.Me.Stamina.GetBuyState();
            switch (state)
            {
                // With no buys left, the cost section is hidden, the tip is shown and the button
                // is relabelled to view VIP info, which matches StaminaBuyButton's NoRemainTimes
                // case.
                case StaminaBuyState.NoRemainTimes:
                    {
                        this.labTip.gameObject.SetActive(true);
                        goCost.SetActive(false);
                        labButTip.text = "查看VIP";
                        break;
                    }
                // Every other state, including no gems or full stamina, still shows the gem cost
                // and the amount of stamina a buy gives.
                default:
                    {
                        this.labTip.gameObject.SetActive(false);
                        goCost.SetActive(true);
                        this.labCost.text = Client.Me.Stamina.BuyGemCost.ToString();
                        this.labStaCount.text = Client.Me.Stamina.BuyStaAmount + "点体力";
                        labButTip.text = "购 买";
                        break;
                    }
            }
        }
    }
}
