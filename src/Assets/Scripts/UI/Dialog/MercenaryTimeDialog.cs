/*
 * Lets the player pick a mercenary duration in steps of perAdd, capped by the energy the player
 * has, and passes the chosen value to a callback. Show stores the title and callback in static
 * fields before it opens the dialog. OnEnable then reads them and resets the value to zero, so
 * Show must run first. Every button goes through ChangeTime, which clamps the value and then
 * refreshes both labels.
 */
using UnityEngine;
using System;
using GameClient;
using UnityEngine.UI;

namespace UI
{
    //佣兵显示时间
    public class MercenaryTimeDialog : MonoBehaviour
    {
        static string _strTitle = "请设置时间";
        /// <summary>
        /// Static, so only the most recent Show caller gets the result; if it is null, confirming
        /// does nothing.
        /// </summary>
        static Action<int> _onDone;

        //单位 sec
        int setTime;
        int perAdd = 10;
        float perTime = 0.2f;

        public UILabel labTitle;
        public UILabel labTime;
        public UILabel labEnergy;
        public static void Show(string title = "请设置时间", Action<int> action = null)
        {
            _strTitle = title;
            _onDone = action;
            DialogRootController.instance.ShowDialog(DialogType.MercenaryTime);
        }
        void OnEnable()
        {
            setTime = 0;
            labTitle.text = _strTitle;
            UpdateData();
        }
        void UpdateData()
        {
            // Shows setTime/60 as the first figure and setTime%60 as the second; for example, 130
            // displays as 2 and 10.
            labTime.text = (setTime / 60) + "" +
                        "小时" + (setTime % 60) + "分钟";
            labEnergy.text = Client.Mercenary.EnergyCost * setTime + "/" + Client.Me.Energy.Amount;
        }

        void ChangeTime(int add)
        {
            if (setTime + add < 0)
            {
                setTime = 0;
            }
            else if (setTime + add > (int)Client.Me.Energy.Amount / Client.Mercenary.EnergyCost / perAdd * perAdd)
            {
                // The cap is energy divided by cost, rounded down to a multiple of perAdd by
                // integer division; for example, 255 energy at cost 2 gives 127, then 12, then
                // 120.
                setTime = (int)Client.Me.Energy.Amount / Client.Mercenary.EnergyCost / perAdd * perAdd;
                if (add > 0 && setTime <= 0)
                {
                    DialogRootController.instance.ShowTipDialog("精力不足");
                }
            }
            else
            {
                setTime += add;
            }

            UpdateData();
        }
        public void AddOneTimeButton()
        {
            ChangeTime(perAdd);
        }
        public void CutOneTimeButton()
        {
            ChangeTime(-perAdd);
        }
        public void AddMulTimeButton()
        {
            // Calls AddOneTimeButton every perTime seconds, after an initial perTime delay, until
            // the matching cancel call; the string must match the method name exactly.
            InvokeRepeating("AddOneTimeButton", perTime, perTime);
        }
        public void CancelAddMulTimeButton()
        {
            CancelInvoke("AddOneTimeButton");
        }
        public void CutMulTimeButton()
        {
            InvokeRepeating("CutOneTimeButton", perTime, perTime);
        }
        public void CancelCutMulTimeButton()
        {
            CancelInvoke("CutOneTimeButton");
        }
        public void MaxButton()
        {
            // Passes the whole energy/cost quotient, which is never below the cap, so ChangeTime
            // lands exactly on the cap.
            ChangeTime((int)Client.Me.Energy.Amount / Client.Mercenary.EnergyCost);
        }

        public void OkButton()
        {
            if (setTime <= 0)
            {
                DialogRootController.instance.ShowTipDialog("请选择时间");
                return;
            }
            if (_onDone != null)
            {
                // Only the callback runs here; this method does not close the dialog.
                _onDone(setTime);
            }
        }

    }
}
