/*
 * A button that forwards its click to the fuse action of FragFuseDialog. The dialog's Awake must
 * already have run so that FragFuseDialog.instance is set.
 */
using UnityEngine;
using XLua;
namespace UI
{
    public class FragFuseOKButton : MonoBehaviour
    {
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnClick;
        public FragFuseOKButton()
        {
            if (FragFuseOKButton._c__Hotfix0_ctor != null)
            {
                FragFuseOKButton._c__Hotfix0_ctor.Invoke(this);
            }
        }
        private void OnClick()
        {
            if (FragFuseOKButton.__Hotfix0_OnClick != null)
            {
                FragFuseOKButton.__Hotfix0_OnClick.Invoke(this);
                return;
            }
            FragFuseDialog.instance.FragFuseButton();
        }
    }
}
