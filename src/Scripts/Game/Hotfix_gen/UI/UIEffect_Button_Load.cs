/*
 * Extends the on-start effect loader for buttons: after the base Start it sizes and layers the
 * loaded effect to widButton, then hides the effect while uiEffect plays and shows it again when
 * uiEffect stops. It listens to uiEffect's onPlay only while enabled.
 */
using UnityEngine;
using XLua;
namespace UI
{
    public class UIEffect_Button_Load: UIEffect_LoadOnStart
    {
        public UIWidget widButton;
        public UIEffectDialog uiEffect;

        static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public UIEffect_Button_Load()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
            
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Start;
        public override void Start(){
            if (__Hotfix0_Start != null)
            {
                __Hotfix0_Start(this);
                return;
            }
            base.Start();
            // goEffect comes from the base class and may still be null after base.Start, in which
            // case nothing is set up.
            if (goEffect != null)
            {
                UIEffect_Button_Set set = goEffect.GetComponent<UIEffect_Button_Set>();
                if (set != null)
                {
                    // Passes half the button size with integer division; for example 201x80 gives
                    // (100, 40). The queue is 10 above the button's panel start.
                    set.SetPos(new Vector2(widButton.width / 2, widButton.height / 2), widButton.panel.startingRenderQueue + 10);      
                }
                if (uiEffect != null)
                {
                    // Brings the effect in line with uiEffect's current state, since onPlay only
                    // reports later changes.
                    OnUIEffectPlay(uiEffect.IsPlaying);
                }
            }
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable;
        private void OnEnable(){
            if (__Hotfix0_OnEnable != null)
            {
                __Hotfix0_OnEnable(this);
                return;
            }
            // Subscribed here and removed in OnDisable, so the handler is attached only while this
            // component is enabled.
            if (uiEffect != null)
                uiEffect.onPlay += OnUIEffectPlay;
        }
    
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnDisable;
        private void OnDisable(){
            if (__Hotfix0_OnDisable != null)
            {
                __Hotfix0_OnDisable(this);
                return;
            }
            if (uiEffect != null)
                uiEffect.onPlay -= OnUIEffectPlay;
        }
    
        static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_OnUIEffectPlay;
        void OnUIEffectPlay(bool isPlay){
            if (__Hotfix0_OnUIEffectPlay != null)
            {
                __Hotfix0_OnUIEffectPlay(this,isPlay);
                return;
            }
            if (goEffect != null)
            {
                // The effect is visible only when uiEffect is not playing.
                goEffect.SetActive(!isPlay);
            }
        }
    }
}
