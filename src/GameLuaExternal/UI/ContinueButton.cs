/*
 * On click, resumes the paused game and then closes the current dialog.
 */
namespace UI
{
    using Game;
    using UnityEngine;
    using XLua;

    public class ContinueButton : MonoBehaviour
    {
        private void OnClick()
        {
            Game.GameManager.ins.ResumeGame();
            DialogRootController.instance.CloseDialog();
        }
    }
}
