/*
 * Fits a button effect to a given size and render queue, and hides it while a parent
 * UIEffectDialog plays. SetPos moves every polygon corner to the button's edges and gives the
 * trails and particles their own materials at the requested queue. On enable, CheckParent runs
 * after a short delay, finds the dialog once, subscribes SetEffect to its onPlay and applies the
 * current state; OnDisable stops trail emission and unsubscribes.
 */
using UnityEngine;
using XLua;
namespace UI
{
    public class UIEffect_Button_Set: UnityEngine.MonoBehaviour
    {
        public UIEffectDialog		effect;
        /// <summary>
        /// Movers whose polygon points are reshaped by SetPos.
        /// </summary>
        public MoveByPolygon[]		moves;
        public PigeonCoopToolkit.Effects.Trails.Trail[]	trails;
        public ParticleSystem[]		particles;

        /// <summary>
        /// Makes sure the parent search runs at most once, even when no dialog is found.
        /// </summary>
        private bool inited = false;
        static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public UIEffect_Button_Set()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
            
        }
        
        static XLua.__Gen_Hotfix_Delegate857 __Hotfix0_SetPos;
        public void SetPos(Vector2 size, int renderDepth)
        {
            if (__Hotfix0_SetPos != null)
            {
                __Hotfix0_SetPos(this,size,renderDepth);
                return;
            }
            foreach (MoveByPolygon mp in moves)
            {
                for (int i = 0; i< mp.Polygon.Length; i++)
                {
                    // Each point keeps only the sign of its x and y, scaled to size. For example,
                    // (0.5, -0.2) with size (100, 40) becomes (100, -40, 0); a coordinate of
                    // exactly 0 counts as negative.
                    mp.Polygon[i] = new Vector3(size.x * (mp.Polygon[i].x > 0 ? 1 : -1), size.y * (mp.Polygon[i].y > 0 ? 1 : -1));
                }
            }

            foreach (PigeonCoopToolkit.Effects.Trails.Trail t in trails)
            {
                // A copy is made before the queue changes, so the original material stays as it
                // was.
                t.TrailData.TrailMaterial = new Material(t.TrailData.TrailMaterial);
                t.TrailData.TrailMaterial.renderQueue = renderDepth;
            }
            
            foreach (ParticleSystem p in particles)
            {
                // Same copy-then-set approach for each particle renderer.
                p.GetComponent<Renderer>().material = new Material(p.GetComponent<Renderer>().material);
                p.GetComponent<Renderer>().material.renderQueue = renderDepth;
            }
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_CheckParent;
        void CheckParent()
        {
            if (__Hotfix0_CheckParent != null)
            {
                __Hotfix0_CheckParent(this);
                return;
            }
            // An effect assigned in the inspector is kept; otherwise the nearest UIEffectDialog up
            // the hierarchy is used.
            if (!inited && effect == null)
            {
                effect = GetComponentInParent<UIEffectDialog>();
                inited = true;
            }
            if (effect != null)
            {
                // Subscribed on every delayed CheckParent call; OnDisable removes it again.
                effect.onPlay += SetEffect;
                SetEffect(effect.IsPlaying);
            }
        }
        
        static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_SetEffect;
        private void SetEffect(bool isEffectPlaying)
        {
            if (__Hotfix0_SetEffect != null)
            {
                __Hotfix0_SetEffect(this,isEffectPlaying);
                return;
            }
            // Turns this whole object off while the dialog effect plays, and on when it stops.
            gameObject.SetActive(!isEffectPlaying);
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable;
        private void OnEnable()
        {
            if (__Hotfix0_OnEnable != null)
            {
                __Hotfix0_OnEnable(this);
                return;
            }
            // CheckParent is called by name about 0.01 seconds after enabling.
            Invoke("CheckParent", 0.01f);
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnDisable;
        private void OnDisable()
        {
            if (__Hotfix0_OnDisable != null)
            {
                __Hotfix0_OnDisable(this);
                return;
            }
            foreach (PigeonCoopToolkit.Effects.Trails.Trail t in trails)
            {
                // Emission is switched off so trails do not go on emitting while disabled.
                t.Emit = false;
            }
            if (effect != null)
            {
                effect.onPlay -= SetEffect;
            }
        }
    }
}
