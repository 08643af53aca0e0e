/*
 * Whenever enabled, sets the particle start size to the size captured in Awake times the x scale
 * of the enclosing CommonPlayerIcon.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// VIP特效
    /// </summary>
    public class UIEffect_Vip : MonoBehaviour
    {
        public ParticleSystem par;

        float initSize = 1f;
        void Awake()
        {
            initSize = par.startSize;
        }

        void Start()
        {
            // Repeats the sizing once at Start, after the first OnEnable.
            OnEnable();
        }

        void OnEnable()
        {
            CommonPlayerIcon player = GetComponentInParent<CommonPlayerIcon>();
            if (player != null)
            {
                par.startSize = player.transform.localScale.x * initSize;
            }
        }
    }
}
