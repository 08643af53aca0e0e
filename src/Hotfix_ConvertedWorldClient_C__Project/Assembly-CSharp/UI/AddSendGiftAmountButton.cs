/*
 * A press-and-hold button that steps the gift amount in SendGiftDialog by changeAmount. A click
 * applies one step, and holding the button repeats the step after a short delay until it is
 * released. Each method first checks its static XLua hook field; when that field is set, the
 * method hands the call to the hook and skips its own body.
 */
using UnityEngine;
using XLua;
namespace UI
{
    public class AddSendGiftAmountButton : MonoBehaviour
    {
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public int changeAmount;
        public bool isMax;
        private float changeSpeed;
        private static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_OnPress;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnClick;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_ChangeBuyAmount;
        public AddSendGiftAmountButton()
        {
            this.changeSpeed = 10f;
            if (AddSendGiftAmountButton._c__Hotfix0_ctor != null)
            {
                AddSendGiftAmountButton._c__Hotfix0_ctor.Invoke(this);
            }
        }
        private void OnPress(bool isPress)
        {
            if (AddSendGiftAmountButton.__Hotfix0_OnPress != null)
            {
                AddSendGiftAmountButton.__Hotfix0_OnPress.Invoke(this, isPress);
                return;
            }
            if (isPress)
            {
                if (!this.isMax)
                {
                    // With changeSpeed at 10, the first repeat runs 0.5 s after the press and then
                    // every 0.1 s. A button flagged isMax gets only the single step from its
                    // click.
                    base.InvokeRepeating("ChangeBuyAmount", 0.5f, 1f / this.changeSpeed);
                }
            }
            else
            {
                // The repeat is cancelled by method name, so this string must match
                // ChangeBuyAmount exactly.
                base.CancelInvoke("ChangeBuyAmount");
            }
        }
        private void OnClick()
        {
            if (AddSendGiftAmountButton.__Hotfix0_OnClick != null)
            {
                AddSendGiftAmountButton.__Hotfix0_OnClick.Invoke(this);
                return;
            }
            this.ChangeBuyAmount();
        }
        private void ChangeBuyAmount()
        {
            if (AddSendGiftAmountButton.__Hotfix0_ChangeBuyAmount != null)
            {
                AddSendGiftAmountButton.__Hotfix0_ChangeBuyAmount.Invoke(this);
                return;
            }
            // Needs SendGiftDialog.instance to be set. isMax is passed through and the dialog
            // decides how to apply it.
            SendGiftDialog.instance.ChangeBuyAmount(this.changeAmount, this.isMax);
        }
    }
}
