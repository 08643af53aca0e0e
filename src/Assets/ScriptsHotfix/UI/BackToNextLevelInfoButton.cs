/*
 * Controls a "next level" button that is visible only in Campaign mode when the next campaign
 * exists and can be entered. CheckEnable caches that next campaign on each enable. OnClick uses
 * the cached campaign, checks again that it can be entered, and stores it as UIInfo.BattleLevel
 * before exiting with the Next back type.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class BackToNextLevelInfoButton : MonoBehaviour
    {
        public UIWidget widButton;
        /// <summary>
        /// Set only by CheckEnable. It stays null outside Campaign mode or without a widget, which
        /// makes OnClick do nothing.
        /// </summary>
        private CampaignInfo next;

        void OnEnable()
        {
            CheckEnable();
        }

        void OnClick()
        {
            // CanEnter is checked again at click time, not only at enable time.
            if (next != null && next.CanEnter)
            {
                // The target level is stored before ExitGame is called.
                UIInfo.BattleLevel = next;
                MainNGUIController.Instance.ExitGame(UIBackType.Next, null);
            }
        }

        void CheckEnable()
        {
            // Cleared first so that a campaign cached during an earlier enable is not reused after
            // the mode changes or when the widget is missing.
            next = null;
            if (widButton == null)
                return;

            switch (Client.Game.Mode)
            {
                case GameMode.Campaign:
                    {
                        var mapInfo = Client.Game.MapInfo as CampaignInfo;
                        next = mapInfo.NextCampaign;
                        if (next != null && next.CanEnter)
                        {
                            widButton.alpha = 1;
                        }
                        else
                        {

                            widButton.alpha = 0;
                        }
                    }
                    break;
                case GameMode.Trial:
                case GameMode.Mine:
                case GameMode.Arena:
                case GameMode.GuildAcross:
                    widButton.alpha = 0;
                    break;
                default:
                    widButton.alpha = 0;
                    break;
            }

        }
    }
}
