/*
 * Turns the background celebration effect on while this object is enabled and off when it is
 * disabled. Both calls are skipped when BackgroundRoot.instance is null.
 */
using XLua;
namespace UI
{
    public class UIEffect_Celebrate: UnityEngine.MonoBehaviour
    {
        static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public UIEffect_Celebrate()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
            
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable;
        private void OnEnable(){
            if (__Hotfix0_OnEnable != null)
            {
                __Hotfix0_OnEnable(this);
                return;
            }
            
            // The shared background instance may not exist, so it is checked before each call.
            if(BackgroundRoot.instance!=null)
                BackgroundRoot.instance.ShowCelebrateEffect(true);
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnDisable;
        private void OnDisable(){
            if (__Hotfix0_OnDisable != null)
            {
                __Hotfix0_OnDisable(this);
                return;
            }
            
            if(BackgroundRoot.instance!=null)
                BackgroundRoot.instance.ShowCelebrateEffect(false);
        }
    }
}
