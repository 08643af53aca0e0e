/*
 * At Start, instantiates one effect prefab under parent with unit scale and zero local position
 * and rotation. Each frame it then hides or shows that effect by the nearest parent UIWidget's
 * finalAlpha, so the effect disappears with a widget that fades out. Nothing is created when
 * goEffect is already set or prefab is null.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 用于界面加载时加载特效，适用于一直显示的界面
    /// </summary>
    public class UIEffect_LoadOnStart : MonoBehaviour
    {
        public GameObject prefab;
        [HideInInspector]
        public GameObject goEffect;
        public Transform parent;
        public bool isCheckActive = false;

        private UIWidget widParent;
        public virtual void Start()
        {
            if (widParent == null)
            {
                widParent = this.GetComponentInParent<UIWidget>();
            }

            if (goEffect == null && prefab != null)
            {
                goEffect = GameObject.Instantiate(prefab) as GameObject;
                goEffect.transform.SetParent(parent);
                goEffect.transform.localScale = Vector3.one;
                goEffect.transform.localPosition = Vector3.zero;
                goEffect.transform.localEulerAngles = Vector3.zero;
                // Without this flag, an instance of a prefab that is saved inactive stays inactive
                // here.
                if (isCheckActive == true)
                {
                    goEffect.SetActive(true);
                }
            }
        }

        void Update()
        {
            if (widParent != null)
            {
                // Only an exact zero hides the effect; any nonzero final alpha, however faint,
                // keeps it shown.
                if (widParent.finalAlpha == 0)
                {
                    if (goEffect.activeSelf == true)
                    {
                        goEffect.SetActive(false);
                    }
                }
                else
                {
                    if (goEffect.activeSelf == false)
                    {
                        goEffect.SetActive(true);
                    }
                }
            }
        }
    }
}
