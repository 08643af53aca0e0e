/*
 * Extends the on-start effect loader for particles: after the base Start it caches the
 * UIEffect_Particle_Set on the loaded effect. Set(true) plays all of its particles and Set(false)
 * stops them.
 */
using UnityEngine;
using XLua;
namespace UI
{
    public class UIEffect_Particle_Load: UIEffect_LoadOnStart
    {
        [HideInInspector]
        public UIEffect_Particle_Set effectSet;

        static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public UIEffect_Particle_Load()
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
            if (goEffect != null)
            {
                // Stays null if there is no loaded effect or the effect has no such component.
                effectSet = goEffect.GetComponent<UIEffect_Particle_Set>();
            }
        }
    
        /// <summary>
        /// 设置特效
        /// </summary>
        /// <param name="isShow">显示</param>
        static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_Set;
        public void Set(bool isShow){
            if (__Hotfix0_Set != null)
            {
                __Hotfix0_Set(this,isShow);
                return;
            }
            // Does nothing when effectSet is null, including before Start has run.
            if (effectSet!=null)
            {
                if (isShow)
                    effectSet.PlayAll();
                else
                    effectSet.StopAll();
            }
        }
    }
}
