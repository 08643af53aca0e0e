/*
 * Pauses the game and opens the pause dialog, either on click or when the application returns to
 * the foreground during a Campaign or Trial run.
 */
namespace UI
{
    using GameClient;
    using Game;
    using UnityEngine;
    using XLua;

    public class PauseButton : MonoBehaviour
    {
        public ShowRankInfo showRankInfo;

        public void OnClick()
        {
            Game.GameManager.ins.PauseGame();
            DialogRootController.instance.ShowDialog(DialogType.Pause, false);
        }

        private void OnApplicationPause(bool isPause)
        {
            // Runs when isPause is false, that is on resume; it is skipped while loading, while
            // help is shown, or when the pause dialog is already current, so the dialog is not
            // opened twice.
            if ((!isPause && (LoadRootController.instance.CurrentType() == LoadType.None)) && (!HelpRootController.instance.IsShowing() && (MainNGUIController.Instance.CurrentDialogType != DialogType.Pause)))
            {
                if (Client.Game.Mode == GameClient.GameMode.Campaign)
                {
                    Game.GameManager.ins.PauseGame();
                    DialogRootController.instance.ShowDialog(DialogType.Pause, false);
                }
                else if (Client.Game.Mode == GameClient.GameMode.Trial)
                {
                    Game.GameManager.ins.PauseGame();
                    DialogRootController.instance.ShowDialog(DialogType.Pause, false);
                }
            }
        }

        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}
