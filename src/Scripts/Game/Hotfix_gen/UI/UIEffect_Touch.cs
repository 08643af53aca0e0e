/*
 * Moves a particle system to each left mouse click and restarts it there. While Time.timeScale is
 * not 1, it turns on the ParticleIgnoreTimeScale component. When the scale returns to 1, it turns
 * that component off and resumes the particle if it is paused.
 */
using UnityEngine;
using XLua;
namespace UI
{
    public class UIEffect_Touch: UnityEngine.MonoBehaviour
    {
        public ParticleSystem		particle;
        public ParticleIgnoreTimeScale ignore;

        static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public UIEffect_Touch()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
            
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Update;
        void Update(){
            if (__Hotfix0_Update != null)
            {
                __Hotfix0_Update(this);
                return;
            }
            //时间缩放是0的情况下 粒子不受时间影响播放
            if (Time.timeScale != 1 && !ignore.enabled)
                ignore.enabled = true;
            else if (Time.timeScale == 1 && ignore.enabled)
            {
                ignore.enabled = false;
                // Resumes a particle left paused when the scale returns to 1.
                if (particle.isPaused)
                    particle.Play();
            }

            //点击时播放
            if (Input.GetMouseButtonDown(0))
            {
                // The Vector2 cast drops z, so the particle is placed at world z = 0.
                particle.transform.position = (Vector2)MainNGUICamera.instance.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
                // Stopping before playing makes each click restart the effect from the start.
                particle.Stop();
                particle.Play();
            }
        }
    }
}
