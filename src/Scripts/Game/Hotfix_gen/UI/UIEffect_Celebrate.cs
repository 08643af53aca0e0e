using XLua;
namespace UI
{
    public class UIEffect_Celebrate: UnityEngine.MonoBehaviour
    {
        static XLua.__Gen_Hotfix_Delegate0 _c__Hitfix0_ctor;
        public UIEffect_Celebrate()
        {
            if (_c__Hitfix0_ctor != null)
            {
                _c__Hitfix0_ctor(this);
            }
            
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hitfix0_OnEnable;
        private void OnEnable(){
            if (__Hitfix0_OnEnable != null)
            {
                __Hitfix0_OnEnable(this);
                return;
            }
            
            if(BackgroundRoot.instance!=null)
                BackgroundRoot.instance.ShowCelebrateEffect(true);
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hitfix0_OnDisable;
        private void OnDisable(){
            if (__Hitfix0_OnDisable != null)
            {
                __Hitfix0_OnDisable(this);
                return;
            }
            
            if(BackgroundRoot.instance!=null)
                BackgroundRoot.instance.ShowCelebrateEffect(false);
        }
    }
}
