/*
 * Controls a "back to level info" button on the result and pause screens. Each time the button is
 * enabled, CheckEnable sets its visibility from the current game mode and map state. It uses the
 * widget's alpha and does not deactivate the object. On click, the button asks for confirmation
 * only when the pause dialog is open in Arena, Glory, GuildAcross or Mine mode. Confirming there
 * fails the game and closes every dialog. In every other case the click leaves through ExitGame
 * with the Retry back type.
 */
using Game;
using GameClient;
using UI;
using UnityEngine;

namespace UI
{
    public class BackToLevelInfoButton : MonoBehaviour
    {
        public UIWidget widButton;

        /// <summary>
        /// Runs on every enable, not only the first, so the button reflects the mode and remaining
        /// attempts each time the screen reappears.
        /// </summary>
        void OnEnable()
        {
            CheckEnable();
        }

        void OnClick()
        {
 
            if (MainNGUIController.Instance.CurrentDialogType == DialogType.Pause)
            {
                // In these modes leaving is not a plain retry: confirming the notice fails the
                // game before all dialogs are closed.
                if (Client.Game.Mode == GameMode.Arena || Client.Game.Mode == GameMode.Glory || Client.Game.Mode == GameMode.GuildAcross || Client.Game.Mode == GameMode.Mine)
                {
                    DialogRootController.instance.ShowDialog(DialogType.Notice,"退出游戏视为挑战失败，是否确定退出游戏？"
                        , () =>
                        {
                            GameManager.ins.GameFail();
                            DialogRootController.instance.CloseAllDialog();
                        }
                        , null, 2, "确 定", "取 消");
                }
                else
                {
                    MainNGUIController.Instance.ExitGame(UIBackType.Retry, null);
                }
            }
            else
            {
                MainNGUIController.Instance.ExitGame(UIBackType.Retry, null);
            }
        }

        void CheckEnable()
        {
            // With no widget assigned, the alpha is left as it is.
            if (widButton == null)
                return;

            switch (Client.Game.Mode)
            {
                case GameMode.Trial:
                    {
                        // Assumes MapInfo is a TrialInfo whenever the mode is Trial, because the
                        // result of the as-cast is used without a null check.
                        var mapInfo = Client.Game.MapInfo as TrialInfo;
                        if (mapInfo.CanEnter)
                        {
                            widButton.alpha = 1;
                        }
                        else
                        {

                            widButton.alpha = 0;
                        }
                    }
                    break;
                case GameMode.Campaign:
                    {
                        var mapInfo = Client.Game.MapInfo as CampaignInfo;
                        // Only Elite campaigns are limited. For example, an Elite level with
                        // RemainPlayTimes of 0 hides the button, while any non-Elite campaign
                        // always shows it.
                        if(mapInfo.Data.CampaignType == CampaignType.Elite)
                        {
                            if(mapInfo.RemainPlayTimes <= 0)
                            {
                                widButton.alpha = 0;

                            }
                            else
                            {
                                widButton.alpha = 1;
                            }
                        }
                        else
                        {
                            widButton.alpha = 1;
                        }
                    }
                    break;
                case GameMode.Arena:
                case GameMode.GuildAcross:
                case GameMode.Mine:
                    widButton.alpha = 0;
                    break;
                // Glory and every mode not listed above also hide the button.
                default:
                    widButton.alpha = 0;
                    break;
            }

        }

    }
}
