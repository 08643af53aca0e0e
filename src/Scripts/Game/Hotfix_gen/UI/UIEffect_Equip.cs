/*
 * Runs an equipment reveal animation. Start builds the pieces once: a hidden result object under
 * posResult and, for each posFly point, a hidden light and a fly object aimed from that point to
 * posResult. Play turns the lights on at once, starts the flyers after 0.5 seconds, shows the
 * result after 1 second and finishes after 2 seconds. At the finish it clears isPlaying and calls
 * the stored callback. Points whose parent is inactive in the hierarchy are skipped for lights and
 * flyers.
 */
using UnityEngine;
using XLua;
using System.Collections.Generic;
namespace UI
{
    public class UIEffect_Equip: UnityEngine.MonoBehaviour
    {
        public UnityEngine.Transform posResult;
        public UnityEngine.Transform[] posFly;
        public UnityEngine.GameObject preResult;
        public UnityEngine.GameObject preLight;
        public UIEffect_EquipFly preFly;
        /// <summary>
        /// Set by Play and cleared by OnFinish; it keeps the callback from firing twice.
        /// </summary>
        public bool isPlaying;
        public System.Action onFinish;
        
        /// <summary>
        /// Filled by InitEffect in the same order as posFly, one light per point.
        /// </summary>
        private List<UnityEngine.GameObject> lightList = new List<UnityEngine.GameObject>();
        /// <summary>
        /// One fly object per posFly point, in the same order as lightList.
        /// </summary>
        private List<UIEffect_EquipFly> flyList = new List<UIEffect_EquipFly>();
        private UnityEngine.GameObject goResult;

        static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public UIEffect_Equip()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
            
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Start;
        private void Start(){
            if (__Hotfix0_Start != null)
            {
                __Hotfix0_Start(this);
                return;
            }
        
            InitEffect();
        }
    
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_InitEffect;
        void InitEffect(){
            if (__Hotfix0_InitEffect != null)
            {
                __Hotfix0_InitEffect(this);
                return;
            }
            // The result object starts hidden under posResult at zero offset and unit scale;
            // PlayResult shows it.
            goResult=GameObject.Instantiate(preResult);
            goResult.transform.parent=posResult;
            goResult.transform.localPosition=Vector3.zero;
            goResult.transform.localScale=Vector3.one;
            goResult.SetActive(false);
        
            // Each fly point gets its own light and flyer. Both are parented to the point with
            // zero local offset and unit scale.
            foreach(Transform item in posFly)
            {
                GameObject goLight=GameObject.Instantiate(preLight);
                goLight.transform.parent=item;
                goLight.transform.localPosition=Vector3.zero;
                goLight.transform.localScale=Vector3.one;
                goLight.SetActive(false);
                lightList.Add(goLight);

                UIEffect_EquipFly objFly=GameObject.Instantiate(preFly);
                objFly.transform.parent=item;
                objFly.transform.localPosition=Vector3.zero;
                objFly.transform.localScale=Vector3.one;
                // Each flyer tweens from its own point to the result position.
                objFly.SetData(item,posResult);
                flyList.Add(objFly);
            }
        }
        /// <summary>
    	/// 触发动画
    	/// </summary>
    	/// <param name="onDone">动画完成的回调</param>
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_Play;
        /// <summary>
        /// Works only after Start has built the lists.
        /// </summary>
        public void Play(System.Action onDone=null){
            if (__Hotfix0_Play != null)
            {
                __Hotfix0_Play(this,onDone);
                return;
            }
            // A new Play replaces any callback that is still waiting.
            onFinish = onDone;

        
            isPlaying=true;
            PlayLight();
            // The steps are timed with Invoke by method name, at 0.5, 1 and 2 seconds after Play.
            this.Invoke("PlayFly",0.5f);
            this.Invoke("PlayResult",1);
            this.Invoke("OnFinish",2);
        }
    
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_PlayLight;
        void PlayLight(){
            if (__Hotfix0_PlayLight != null)
            {
                __Hotfix0_PlayLight(this);
                return;
            }
            foreach(GameObject obj in lightList)
            {
                // Only lights whose point is active in the hierarchy are shown.
                if(obj.transform.parent.gameObject.activeInHierarchy)
                    obj.SetActive(true);
            }
        }
    
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_PlayFly;
        void PlayFly(){
            if (__Hotfix0_PlayFly != null)
            {
                __Hotfix0_PlayFly(this);
                return;
            }
            foreach(UIEffect_EquipFly obj in flyList)
            {
                // Flyers under inactive points are not started.
                if(obj.transform.parent.gameObject.activeInHierarchy)
                    obj.Play();
            }
        }
    
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_PlayResult;
        void PlayResult(){
            if (__Hotfix0_PlayResult != null)
            {
                __Hotfix0_PlayResult(this);
                return;
            }
            // Shows the result; nothing in this class hides it again.
            goResult.SetActive(true);
        }
    
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnFinish;
        void OnFinish(){
            if (__Hotfix0_OnFinish != null)
            {
                __Hotfix0_OnFinish(this);
                return;
            }
            // The isPlaying check lets the callback run at most once until the next Play sets the
            // flag again.
            if(isPlaying)
            {
                isPlaying=false;
                
                if (onFinish != null)
                    onFinish();
            }
        }
    }
}
