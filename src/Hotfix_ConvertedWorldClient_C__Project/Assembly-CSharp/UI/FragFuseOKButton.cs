using UnityEngine;
using XLua;
namespace UI
{
    public class FragFuseOKButton : MonoBehaviour
    {
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hitfix0_ctor;
        private static XLua.__Gen_Hotfix_Delegate0 __Hitfix0_OnClick;
        public FragFuseOKButton()
        {
            if (FragFuseOKButton._c__Hitfix0_ctor != null)
            {
                FragFuseOKButton._c__Hitfix0_ctor.Invoke(this);
            }
        }
        private void OnClick()
        {
            if (FragFuseOKButton.__Hitfix0_OnClick != null)
            {
                FragFuseOKButton.__Hitfix0_OnClick.Invoke(this);
                return;
            }
            FragFuseDialog.instance.FragFuseButton();
        }
    }
}
