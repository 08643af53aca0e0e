/*
 * Controls a fixed list of particle systems as a group: play all, stop all, and report whether any
 * of them is playing.
 */
using UnityEngine;
using XLua;
namespace UI
{
    public class UIEffect_Particle_Set: UnityEngine.MonoBehaviour
    {
        public ParticleSystem[] particles;

        static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public UIEffect_Particle_Set()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
            
        }
        
        static XLua.__Gen_Hotfix_Delegate10 __Hotfix0_get_isPlaying;
        public bool isPlaying{
            get{
                if (__Hotfix0_get_isPlaying != null)
                {
                    return __Hotfix0_get_isPlaying(this);
                }
                
                // True as soon as one system is playing; an empty array gives false.
                foreach (ParticleSystem p in particles)
                {
                    if (p.isPlaying)
                        return true;
                }
                return false;
            }
        }
    
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_PlayAll;
        public void PlayAll(){
            if (__Hotfix0_PlayAll != null)
            {
                __Hotfix0_PlayAll(this);
                return;
            }
            
            foreach (ParticleSystem p in particles)
            {
                // Each system is started in array order.
                p.Play();
            }
        }
    
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_StopAll;
        public void StopAll(){
            if (__Hotfix0_StopAll != null)
            {
                __Hotfix0_StopAll(this);
                return;
            }
            foreach (ParticleSystem p in particles)
            {
                p.Stop();
            }
        }
    }
}
