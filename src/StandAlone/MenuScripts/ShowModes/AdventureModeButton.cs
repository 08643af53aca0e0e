/*
 * Clears any chosen battle level, selects normal campaign chapters and opens the adventure menu.
 */
namespace UI
{
    using GameClient;
    using UnityEngine;

    public class AdventureModeButton : MonoBehaviour
    {
        private void Start()
        {
        }

        private void Update()
        {
        }

        private void OnClick()
        {
            UIInfo.BattleLevel = null;
            UIInfo.ShowChapterType = CampaignType.Normal;
            MenuRootController.instance.ShowMenu(MenuType.Adventure, false, 1);
        }
    }
}
