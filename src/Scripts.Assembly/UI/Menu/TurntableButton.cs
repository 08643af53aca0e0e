/*
 * Keeps the turntable button visible only while Client.Turntable.CanShow is true, and opens the
 * turntable dialog when clicked. Visibility is checked again on enable and whenever the UI returns
 * to the main menu with no dialog open. Each check also calls MainMidTopBoard.UpdateInfo.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class TurntableButton : MonoBehaviour
    {
        #region 界面表现
        private void Awake()
        {
            // Subscribing in Awake rather than OnEnable keeps the handler registered while
            // SetActive has hidden the button, so the button can show itself again.
            MainNGUIController.Instance.OnBack += OnBack;
        }

        private void OnEnable()
        {
            this.SetActive();
        }

        private void OnDestroy()
        {
            MainNGUIController.Instance.OnBack -= OnBack;
        }

        private void OnBack(MainNGUIType last, MainNGUIType now)
        {
            if (now.menu == MenuType.Main && now.dialog == DialogType.None)
            {
                this.SetActive();
            }
        }

        private void SetActive()
        {
            if (Client.Turntable.CanShow) 
            {
                if (!this.gameObject.activeSelf)
                {
                    this.gameObject.SetActive(true);
                }
            }
            else if (this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(false);
            }
            MainMidTopBoard.ins.UpdateInfo();
        }
        #endregion

        #region 按钮点击
        private void OnClick()
        {
            // The activity info is fetched first. The dialog opens only if the fetch succeeded and
            // CanShow is still true.
            Client.Turntable.GetTurntable((isSuccess) =>
            {
                if (isSuccess && Client.Turntable.CanShow)
                {
                    DialogRootController.instance.ShowDialog(DialogType.Turntable, false);
                }
                else
                {
                    DialogRootController.instance.ShowTipDialog("未获取到活动信息");
                }
            });
        }
        #endregion  
    }
}
