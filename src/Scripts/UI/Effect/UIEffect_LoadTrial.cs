using UnityEngine;

namespace UI
{
    /// <summary>
    /// 勇士试炼界面使用
    /// </summary>
    public class UIEffect_LoadTrial : MonoBehaviour
    {
        public Transform[] effectPos;
        public GameObject prefab;
        [HideInInspector]
        public GameObject goEffect;
        public Transform parent;
        public bool isCheckActive = false;

        private UIWidget widParent;

        private bool isInit = false;

        public virtual void Start()
        {
            if (widParent == null)
            {
                widParent = this.GetComponentInParent<UIWidget>();
            }

            if (goEffect == null && prefab != null)
            {
                foreach (var one in effectPos)
                {
                    goEffect = GameObject.Instantiate(prefab) as GameObject;
                    goEffect.transform.SetParent(parent);
                    goEffect.transform.localScale = Vector3.one;
                    goEffect.transform.localPosition = one.localPosition;
                    goEffect.transform.localEulerAngles = Vector3.zero;
                    if (isCheckActive == true)
                    {
                        goEffect.SetActive(true);
                    }
                }
            }
        }

        void Update()
        {
            if (widParent != null)
            {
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
