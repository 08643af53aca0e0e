/*
 * Each frame, copies LoadRootController's TipText and UpdateProgress into the label and the
 * progress bar, so the display follows the controller by polling.
 */
using UnityEngine;
using XLua;

namespace UI
{
    public class UpdateProgress : MonoBehaviour
    {
        public UILabel updateText;
        public UIProgressBar progressBar;

        void Update()
        {
            updateText.text = LoadRootController.instance.TipText;
            progressBar.value = LoadRootController.instance.UpdateProgress;
        }
    }
}
