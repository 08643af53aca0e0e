/*
 * A recycled list cell for one enhancement material: a click adds one unit, holding adds
 * repeatedly, and its cut button removes one. After each change it redraws its count and refreshes
 * the panel's gold or tip and the experience bar through EnchantItemList.UpdateData. It also
 * redraws the board's info text from the intensifier's current stone.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class EnchantListItem : BaseListItem
    {
        public CommonItemIcon itemIcon;
        public EnchantItemCutButton cutButton;
        public UILabel labAmout;

        private IntensifierMat info;
        /// <summary>
        /// Repeat rate while held, in calls per second.
        /// </summary>
        private float speed = 15;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            if (info != (IntensifierMat)obj)
            {
                info = (IntensifierMat)obj;
                SetIconData(info);
            }
            else
            {
                RefreshData();
            }
        }

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        public override void RefreshData()
        {
            base.RefreshData();
            SetIconData(info);
        }

        private void SetIconData(IntensifierMat _info)
        {
            if (_info == null)
                return;
            info = _info;
            itemIcon.SetItemIconData(info.Data);
            UpdateData();
            // Assigned on each redraw; every removal redraws the count and the board's info text
            // just as an add does.
            cutButton.cutAction = () =>
            {
                info.Remove();
                // In TV mode, once no units are used the cut button is hidden by UpdateData, so
                // focus moves back to this cell.
                if (JoystickInputController.FocusableManager.TVMode && info.UsedAmount <= 0)
                {
                    JoystickInputController.FocusableManager.Ins.Focus(this.GetComponent<JoystickInputController.ScrollViewButtonFocusableItem>());
                }
                UpdateData();
                EnchantBoard.instance.infoText.SetTextData(EnchantItemList.instance.Data.NowInfo);
            };
        }

        public void UpdateData()
        {
            // Example: 2 used of 5 owned reads 2/5; with none used it reads just 5 and the cut
            // button hides.
            labAmout.text = (info.UsedAmount > 0 ? info.UsedAmount + "/" : "") + info.TotalAmount;
            cutButton.gameObject.SetActive(info.UsedAmount > 0);
            EnchantItemList.instance.UpdateData();
        }

        void OnClick()
        {
            AddButton();
        }

        void OnPress(bool isPressed)
        {
            if (isPressed)
            {
                // A 0.5 s hold starts repeating after another 0.5 s, at 15 calls per second, until
                // release.
                Invoke("AddPressButton", 0.5f);
            }
            else
            {
                CancelInvoke();
            }
        }

        void AddPressButton()
        {
            InvokeRepeating("AddButton", 0.5f, 1f / speed);
        }

        void AddButton()
        {
            // Add's returned state goes to CheckEnchatState, and the cell redraws whether or not a
            // unit was added.
            EnchantCallBackMsg.CheckEnchatState(info.Add());
            UpdateData();
            EnchantBoard.instance.infoText.SetTextData(EnchantItemList.instance.Data.NowInfo);
        }
    }
}
