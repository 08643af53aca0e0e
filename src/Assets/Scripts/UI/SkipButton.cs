/*
 * Skip button that only exists in tutorial mode: on enable it hides itself in any other mode and
 * restores full alpha, and a click skips the tutorial.
 */
using UnityEngine;
using Tutorial;
using GameClient;

namespace UI
{
    public class SkipButton : MonoBehaviour
    {
        public UIWidget widThis;

        void OnEnable()
        {
            gameObject.SetActive(Client.Game.Mode == GameMode.Tutorial);
            widThis.alpha = 1;
        }

        public void OnClick()
        {
            if (Client.Game.Mode == GameMode.Tutorial)
            {
                GameModeTutorial.Ins.SkipTutorial();
            }
        }
    }
}
