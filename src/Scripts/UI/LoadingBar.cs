/*
 * Drives a simulated loading bar. Update raises iProgress at random rates until IsLoaded is set,
 * then runs it quickly up to 2, closes every load panel, clears the flag and reports the finished
 * load to Client.Game.
 */
using System;
using GameClient;
using UnityEngine;
using XLua;

namespace UI
{
    public class LoadingBar : MonoBehaviour
    {
        public static LoadingBar instance;
        public UIProgressBar loadingBar;
        /// <summary>
        /// Seconds for the finishing climb: it adds 1/quickTime = 5 units per second.
        /// </summary>
        private float quickTime =0.2f;
        private float iProgress = 0;

        private bool isLoaded = false;
        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            Time.timeScale = 1;
            // The finishing climb uses scaled time, so timeScale is reset to 1 to keep it moving;
            // each showing starts at a random point between 0.1 and 0.4.
            iProgress = UnityEngine.Random.Range(0.1f, 0.4f);
        }

        void OnDisable()
        {
            // Writes a low value into the bar so it does not keep its last value while hidden and
            // before the next Update.
            iProgress = UnityEngine.Random.Range(0.1f, 0.3f);
            loadingBar.value = iProgress;
        }

        // Update is called once per frame
        void Update()
        {
            loadingBar.value = iProgress;

            if (!isLoaded)
            {
                // Before loading ends the value climbs in bands: fast to 0.4, a crawl of 0.02–0.1
                // per second across 0.40–0.41 (0.1 to 0.5 s), fast to 0.6, another crawl to 0.61,
                // then on to 1.5, where it holds until IsLoaded is set.
                if (iProgress < 0.4f)
                {
                    iProgress += UnityEngine.Random.Range(0.2f, 1) * Time.unscaledDeltaTime;
                }
                else if (iProgress < 0.41f)
                {
                    iProgress += UnityEngine.Random.Range(0.02f, 0.1f) * Time.unscaledDeltaTime;
                }
                else if (iProgress < 0.6f)
                {
                    iProgress += UnityEngine.Random.Range(1f, 1.4f) * Time.unscaledDeltaTime;
                }
                else if (iProgress < 0.61f)
                {
                    iProgress += UnityEngine.Random.Range(0.02f, 0.1f) * Time.unscaledDeltaTime;
                }
                else if (iProgress < 1)
                {
                    iProgress += UnityEngine.Random.Range(0.8f, 1.2f) * Time.unscaledDeltaTime;
                }
                else if(iProgress < 1.5f)
                {
                    iProgress += UnityEngine.Random.Range(1, 2f) * Time.unscaledDeltaTime;
                }
                else
                {
                }
            }
            else
            {
                // For example, from the 1.5 hold the last 0.5 takes about 0.1 s at 5 per second.
                if (iProgress < 2)
                {
                    iProgress += 1 / quickTime * Time.deltaTime;
                }
                else
                {
                    //当达到结束点的时候重新计算

                    LoadRootController.instance.CloseAllLoad();
                    // The flag is cleared before OnLoadFinish, so this branch does not repeat on
                    // the next frame and a later showing starts in the slow phase.
                    IsLoaded = false;
                    Client.Game.OnLoadFinish();
                }
            }
        }

        public bool IsLoaded
        {
            set
            {
                isLoaded = value;
            }
            get
            {
                return isLoaded;
            }
        }

        public bool IsShowing()
        {
            return gameObject.activeInHierarchy;
        }
    }
}
