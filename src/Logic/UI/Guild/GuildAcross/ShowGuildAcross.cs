/*
 * Drives the entry button for the cross-server guild fight. When enabled, it works out from the
 * time state and entry state whether the shared notify mark is raised and binds the red point to
 * it. When clicked, it loads the fight info first. During the fight or the rest period it also
 * loads the current stage's leaderboard before opening the GuildAcross menu. If any step fails,
 * the menu stays closed.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class ShowGuildAcross : MonoBehaviour
    {
        public CommonRedPoint redPointButton;
        void OnEnable()
        {
            GuildAcrossFightTimeState _timeState = Client.Me.Guild.GuildAcrossFight.GetTimeState();
            GuildAcrossFightState _enterState = Client.Me.Guild.GuildAcrossFight.GetEnterState();

            // && binds tighter than ||, so the mark is raised in two cases: during sign-up before
            // entering (None), or during the fight while entry is CanEnter.
            Client.Guild.AcrossFightNotifyMark.ChangeNotify(
                _timeState == GuildAcrossFightTimeState.DuringSignUp
                && _enterState == GuildAcrossFightState.None
                ||
                _timeState == GuildAcrossFightTimeState.DuringFight
                && _enterState == GuildAcrossFightState.CanEnter);

            redPointButton.SetData(Client.Guild.AcrossFightNotifyMark);
        }

        void OnClick()
        {
            Client.Me.Guild.GuildAcrossFight.InitInfo((ret) =>
            {
                if (ret)
                {
                    // Only these two periods wait for the leaderboard before the menu opens. Other
                    // periods open the menu straight away.
                    if (Client.Me.Guild.GuildAcrossFight.GetTimeState() == GuildAcrossFightTimeState.DuringFight 
                        || Client.Me.Guild.GuildAcrossFight.GetTimeState() == GuildAcrossFightTimeState.RestTime)
                    {
                        Client.Me.Guild.GuildAcrossFight.GetFightLeaderBoard(Client.Me.Guild.GuildAcrossFight.NowPromotionStage, (b) =>
                        {
                            if (b)
                            {
                                MenuRootController.instance.ShowMenu(MenuType.GuildAcross, false, 1);
                            }
                        });
                    }
                    else
                    {
                        MenuRootController.instance.ShowMenu(MenuType.GuildAcross, false, 1);
                    }
                }
            });
        }
    }
}
