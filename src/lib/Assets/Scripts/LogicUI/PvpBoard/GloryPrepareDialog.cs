/*
 * Shows a short matchmaking countdown, then starts a glory match. Update counts seconds up from 1
 * to a random limit. It then asks the service for an enemy and, if one is found, starts the game,
 * which opens the play board. If no enemy is found, the dialog hides itself.
 */
using System;
using UnityEngine;

namespace UI
{
    /* CS.UI.GloryPrepareDialog */
    public class GloryPrepareDialog : MonoBehaviour
    {
        public UILabel Time;
        private float time;
        private int lastTime;
        private bool IsLoaded;

        public void Awake()
        {
            IsLoaded = false;
            time = 1f;
            // The integer overload of Random.Range excludes its maximum, so the wait ends after 2
            // to 5 seconds.
            lastTime = UnityEngine.Random.Range(2, 6);
        }
        
        public void Update()
        {
            if (time < lastTime)
            {
                time += UnityEngine.Time.deltaTime;
                // Below 10 a zero is padded in. For example, time 3.4 shows "00:03".
                if (time > 10)
                {
                    Time.text = "00:" + ((int)time).ToString();
                }
                else
                {
                    Time.text = "00:0" + ((int)time).ToString();
                }
            }
            else
            {
                if (!IsLoaded)
                {
                    // The flag is set before the async request, so later frames don't send a
                    // second request while it is pending.
                    IsLoaded=true;
                    GameClient.Client.Glory.RefreshEnemy((r) => {
                        if (r)
                        {
                            GameClient.Client.Glory.StartGame(StartGame2);
                        }
                        else
                        {
                            IsLoaded = false;
                            gameObject.SetActive(false);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// This resets the count for the next opening. lastTime comes only from Awake, so every
        /// opening waits the same length of time.
        /// </summary>
        public void OnDisable()
        {
            time = 1f;
            IsLoaded = false;
        }

        private static void StartGame2(bool ret)
        {
            if (ret)
            {
                GloryPlayBoard.Show();
            }
        }

    }
}
