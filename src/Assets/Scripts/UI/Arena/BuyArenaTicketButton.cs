/*
 * On click, calls BuyTicket on the shared arena board instance.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class BuyArenaTicketButton : MonoBehaviour
    {

        void OnClick()
        {
            ArenaBoard.instance.BuyTicket();
        }
    }
}
