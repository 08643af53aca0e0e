using UnityEngine;
using XLua;
namespace UI
{
    public class UIEffect_Button_Load: UIEffect_LoadOnStart
    {
        public UIWidget widButton;
        public UIEffectDialog uiEffect;

        static XLua.__Gen_Hotfix_Delegate0 _c__Hitfix0_ctor;
        public UIEffect_Button_Load()
        {
            if (_c__Hitfix0_ctor != null)
            {
                _c__Hitfix0_ctor(this);
            }
            
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hitfix0_Start;
        public override void Start(){
            if (__Hitfix0_Start != null)
            {
                __Hitfix0_Start(this);
                return;
            }
            base.Start();
            if (goEffect != null)
            {
                UIEffect_Button_Set set = goEffect.GetComponent<UIEffect_Button_Set>();
                if (set != null)
                {
                    set.SetPos(new Vector2(widButton.width / 2, widButton.height / 2), widButton.panel.startingRenderQueue + 10);      
                }
                if (uiEffect != null)
                {
                    OnUIEffectPlay(uiEffect.IsPlaying);
                }
            }
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hitfix0_OnEnable;
        private void OnEnable(){
            if (__Hitfix0_OnEnable != null)
            {
                __Hitfix0_OnEnable(this);
                return;
            }
            if (uiEffect != null)
                uiEffect.onPlay += OnUIEffectPlay;
        }
    
        static XLua.__Gen_Hotfix_Delegate0 __Hitfix0_OnDisable;
        private void OnDisable(){
            if (__Hitfix0_OnDisable != null)
            {
                __Hitfix0_OnDisable(this);
                return;
            }
            if (uiEffect != null)
                uiEffect.onPlay -= OnUIEffectPlay;
        }
    
        static XLua.__Gen_Hotfix_Delegate66 __Hitfix0_OnUIEffectPlay;
        void OnUIEffectPlay(bool isPlay){
            if (__Hitfix0_OnUIEffectPlay != null)
            {
                __Hitfix0_OnUIEffectPlay(this,isPlay);
                return;
            }
            if (goEffect != null)
            {
                goEffect.SetActive(!isPlay);
            }
        }
    }
}
