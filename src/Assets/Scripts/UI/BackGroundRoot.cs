/*
 * Exposes the background's shared objects through a static instance set in Awake, and switches the
 * celebration effect on or off.
 */
using UnityEngine;

namespace UI
{
    public class BackgroundRoot : MonoBehaviour
    {
        public static BackgroundRoot instance = null;
        public GameObject all;
        public PortraitShow portraitShow;
        public RandomShowInCube celebrateEffect;

        private void Awake()
        {
            instance = this;
        }
        public void ShowCelebrateEffect(bool isShow = true)
        {
            celebrateEffect.gameObject.SetActive(isShow);
        }
    }
}
