/*
 * Shows the first-recharge entry button only while the first-pay activity exists and its first
 * task is not yet rewarded. SetData re-checks this on enable, and whenever navigation returns to
 * the main menu with no dialog open. After each check it calls the top board's UpdateInfo. While
 * the button is enabled, its red point follows the activity's notify mark, and a click opens the
 * first-recharge dialog.
 */
using UnityEngine;

namespace UI
{
    public class FirstRechargeButton : MonoBehaviour
    {
        public UIWidget widThis;
        public UISprite sprRedPoint;
        public GameObject goLight;

        private GameClient.ActivityInfo info;

        private void Awake()
        {
            // Subscribed in Awake rather than OnEnable, so the handler keeps running while the
            // button is hidden and can show it again; OnDestroy removes it.
            MainNGUIController.Instance.OnBack += OnBack;
        }
        private void OnDestroy()
        {
            MainNGUIController.Instance.OnBack -= OnBack;
        }
        private void OnEnable()
        {
            SetData();
            if (info != null)
            {
                info.NotifyMark.OnChange += SetRedPoint;
            }
        }
        private void OnDisable()
        {
            if (info != null)
            {
                info.NotifyMark.OnChange -= SetRedPoint;
            }
        }

        private void OnBack(MainNGUIType last, MainNGUIType now)
        {
            if (now.menu == MenuType.Main && now.dialog == DialogType.None)
            {
                SetData();
            }
        }

        private void SetData()
        {
            info = GameClient.Client.Activity.GetActivityByType(GameClient.ActivityType.FirstPay);
            if (info == null)
            {
                this.gameObject.SetActive(false);
                MainMidTopBoard.ins.UpdateInfo();
                return;
            }

            GameClient.TaskInfo task = null;
            // The task checked is the first non-null one in the dictionary's enumeration order.
            foreach (var it in info.TaskList.Values)
            {
                if (it != null)
                {
                    task = it;
                    break;
                }
            }

            if (info != null && task != null && task.State != GameClient.TaskState.Rewarded)
            {
                goLight.SetActive(true);
                this.gameObject.SetActive(true);
            }
            else
            {
                goLight.SetActive(false);
                this.gameObject.SetActive(false);
            }

            MainMidTopBoard.ins.UpdateInfo();
        }

        private void SetRedPoint(bool isShow)
        {
            sprRedPoint.gameObject.SetActive(isShow);
        }

        private void OnClick()
        {
            if (info != null && info.TaskList.Count > 0)
            {
                FirstRechargeDialog.Show(info);
            }
        }
    }
}
