/*
 * Turns presses and clicks on this button into amount changes for the artifact lock purchase
 * dialog and the package item use dialog, whichever is open. A click applies one step of
 * changeAmount. Holding a non-max button repeats that step, first after half a second and then
 * changeSpeed times per second, until release. Each method first hands the call to its XLua hotfix
 * delegate when one is set and then skips its own body.
 */
using UnityEngine;

namespace UI
{
    public class AddBuyLockAmountButton : UnityEngine.MonoBehaviour
    {
        public int changeAmount;
        public bool isMax;

        /// <summary>
        /// Repeats per second while held; the default 10 gives an interval of 1/10 = 0.1 s between
        /// steps.
        /// </summary>
        private float changeSpeed = 10.0f;
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public AddBuyLockAmountButton()
        {
            if (AddBuyLockAmountButton._c__Hotfix0_ctor != null)
            {
                AddBuyLockAmountButton._c__Hotfix0_ctor.Invoke(this);
            }
        }
        private static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_OnPress;
        void OnPress(bool isPress)
        {
            if (__Hotfix0_OnPress != null)
            {
                __Hotfix0_OnPress.Invoke(this, isPress);
                return;
            }
            if (isPress)
            {
                if (!isMax)
                {
                    // A max button acts only on click. For other buttons the first repeat fires
                    // 0.5 s after the press and the rest follow every 1/changeSpeed seconds.
                    InvokeRepeating("ChangeBuyAmount", 0.5f, 1.0f/changeSpeed);
                }
            }
            else 
            {
                // Release always cancels, even when nothing was scheduled, so releasing a max
                // button does nothing harmful.
                CancelInvoke("ChangeBuyAmount");
            }
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnClick;
        void OnClick()
        {
            if (__Hotfix0_OnClick != null)
            {
                __Hotfix0_OnClick.Invoke(this);
                return;
            }
            ChangeBuyAmount();
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_ChangeBuyAmount;
        void ChangeBuyAmount()
        {
            if (__Hotfix0_ChangeBuyAmount != null)
            {
                __Hotfix0_ChangeBuyAmount.Invoke(this);
                return;
            }
            // The two dialogs are checked separately, so if both instances exist, each receives
            // the same change.
            if (ArtifactBuyLockDialog.instance != null)
            {
                ArtifactBuyLockDialog.instance.ChangeBuyAmount(changeAmount, isMax);
            }
            if (UsePackageItemDialog.instance != null)
            {
                UsePackageItemDialog.instance.ChangeUseAmount(changeAmount, isMax);
            }
        }
    }
}
