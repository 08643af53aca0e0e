/*
 * Moves one flying piece with a TweenTransform between two transforms and shows its effect while
 * it moves. SetData sets the start and end, Play restarts the tween from the beginning and shows
 * goEffect, and OnFinish hides the effect and rewinds the tween. Disabling the object also calls
 * OnFinish.
 */
using UnityEngine;
using XLua;
namespace UI
{
    public class UIEffect_EquipFly: UnityEngine.MonoBehaviour
    {
        public TweenTransform twePos;
        public GameObject goEffect;
        public bool isPlaying;

        static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public UIEffect_EquipFly()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
            
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnDisable;
        void OnDisable(){
            if (__Hotfix0_OnDisable != null)
            {
                __Hotfix0_OnDisable(this);
                return;
            }
            // Disabling resets the flyer, so a later Play starts clean.
            OnFinish();
        }
        /// <summary>
    /// 设置起点/终点
    /// </summary>
    /// <param name="posParent">起点</param>
    /// <param name="target">终点</param>
        static XLua.__Gen_Hotfix_Delegate18 __Hotfix0_SetData;
        public void SetData(Transform posParent,Transform target){
            if (__Hotfix0_SetData != null)
            {
                __Hotfix0_SetData(this,posParent,target);
                return;
            }
            // The tween follows transforms, not fixed positions.
            twePos.from=posParent;
            twePos.to=target;
        }
        
        /// <summary>
    /// 播放
    /// </summary>
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Play;
        public void Play(){
            if (__Hotfix0_Play != null)
            {
                __Hotfix0_Play(this);
                return;
            }
            isPlaying=true;
            // Rewinding first makes every Play start at the from transform.
            twePos.ResetToBeginning();
            twePos.PlayForward();
            goEffect.SetActive(true);
        }
        
        /// <summary>
    /// 播放完成
    /// </summary>
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnFinish;
        public void OnFinish(){
            if (__Hotfix0_OnFinish != null)
            {
                __Hotfix0_OnFinish(this);
                return;
            }
            
            // The guard makes repeated OnFinish calls, such as one from OnDisable, do nothing
            // after the first.
            if(isPlaying)
            {
                isPlaying=false;
                goEffect.SetActive(false);
                twePos.ResetToBeginning();
            }            
        }
    }
}
