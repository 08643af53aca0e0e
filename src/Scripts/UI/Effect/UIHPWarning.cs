/*
 * Shows a blinking low-HP warning driven by a set of HUD bars. Update checks only the first bar
 * whose slider value is above zero; if every bar is at zero or below, the warning is hidden.
 */
using UnityEngine;

namespace UI
{
    public class UIHPWarning : MonoBehaviour
    {
        public TweenAlpha tweAlpha;
        public Game.HUDProgressBase[] huds;
        private float showWarningHP = 0.25f;
        private float minSpeed = 1f;
        private float maxSpeed = 0.2f;

        void Update()
        {
            // Order in huds matters: the first bar with a value above zero is the only one
            // examined.
            for (int i = 0; i < huds.Length; i++)
            {
                if (huds[i].ForeSlider.value > 0)
                {
                    CheckHUD(huds[i]);
                    break;
                }
                else if (i == huds.Length - 1)
                {
                    if (tweAlpha.gameObject.activeSelf == true)
                    {
                        tweAlpha.gameObject.SetActive(false);
                    }
                }
            }
        }

        void CheckHUD(Game.HUDProgressBase hud)
        {
            // Below 0.25 the warning shows and blinks faster as HP drops. Duration lerps from 0.2
            // s at 0 to 1 s at 0.25, so a value of 0.125 gives 0.6 s.
            if (hud.ForeSlider.value < showWarningHP)
            {
                if (tweAlpha.gameObject.activeSelf == false)
                {
                    tweAlpha.gameObject.SetActive(true);
                }
                tweAlpha.duration = Mathf.Lerp(maxSpeed, minSpeed, hud.ForeSlider.value / showWarningHP);
            }
            else
            {
                if (tweAlpha.gameObject.activeSelf == true)
                {
                    tweAlpha.gameObject.SetActive(false);
                }
            }
        }
    }
}
