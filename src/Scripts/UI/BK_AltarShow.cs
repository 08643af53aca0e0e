/*
 * Places a hero object on the altar anchor, shows the background, and keeps an optional callback.
 * OnStopAniamtion runs that callback when BK_AltarAnimation reports the end of the animation.
 * CloseAltarShow destroys whatever sits under the anchor and hides the background. The static
 * instance is set in Awake.
 */
using System;
using UnityEngine;
using XLua;

namespace UI
{
    public class BK_AltarShow : MonoBehaviour
    {
        public static BK_AltarShow instance;
        public Transform altarHeroPos;
        public Transform bk;

        private System.Action onStopAnimation;

        void Awake()
        {
            instance = this;
        }

        public void ShowHero(GameObject go, System.Action onDone = null)
        {
            go.transform.parent = altarHeroPos;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            // Parented at the anchor's origin with no rotation and scaled up by 1.1.
            go.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            bk.gameObject.SetActive(true);

            // A null onDone keeps the earlier callback, so a later show without one may still fire
            // it.
            if (onDone != null)
            {
                onStopAnimation = onDone;
            }       
        }

        public void CloseAltarShow()
        {
            foreach (Transform item in altarHeroPos)
            {                
                // Unity's Destroy takes effect at the end of the frame, so the children can be
                // looped over while they are removed.
                Destroy(item.gameObject);
            }       
            
            bk.gameObject.SetActive(false);
        }

        public void OnStopAniamtion()
        {
            if (onStopAnimation != null)
            {
                onStopAnimation();
            }
        }
    }
}
