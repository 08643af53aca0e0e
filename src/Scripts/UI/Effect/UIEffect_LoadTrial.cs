/*
 * Creates one instance of prefab per entry in effectPos, each placed under parent at that entry's
 * local position, and collects the instances in effectList. Each frame every instance, plus
 * goEffect, is shown only while the nearest parent UIWidget has a nonzero finalAlpha.
 */
using System.Collections.Generic;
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

        private List<GameObject> effectList = new List<GameObject>();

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
                    // goEffect is overwritten on each pass, so it ends as the last instance
                    // created, which is also in effectList.
                    goEffect = GameObject.Instantiate(prefab) as GameObject;
                    effectList.Add(goEffect);
                    goEffect.transform.SetParent(parent);
                    goEffect.transform.localScale = Vector3.one;
                    // Only the marker's local position is copied, so an instance lines up with its
                    // marker only when the marker's parent space matches parent.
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
                bool show = widParent.finalAlpha != 0;
                foreach (var one in effectList)
                {
                    SetEffectActive(one, show);
                }
                // Covers a goEffect assigned in the inspector, which is not in effectList. A
                // created goEffect is the last list entry and already matches.
                SetEffectActive(goEffect, show);
            }
        }

        /// <summary>
        /// SetActive is called only when the state changes, not on every frame.
        /// </summary>
        private void SetEffectActive(GameObject go, bool active)
        {
            if (go.activeSelf != active)
            {
                go.SetActive(active);
            }
        }
    }
}
