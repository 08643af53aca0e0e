/*
 * Shows one player's portrait and a "preparing" or "fighting" label for a guild dungeon stage, and
 * hides the whole item in any other case.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 公会副本中正在准备或战斗该关卡的玩家
    /// </summary>
    public class GuildBattlePlayerItem : MonoBehaviour
    {
        public CommonPlayerIcon icon;
        public UILabel labState;

        public void SetData(PlayerInfo player, CampaignPrepareState state)
        {
            // A null player or any other state hides the item and skips the icon and label
            // updates.
            bool show = player != null && (state == CampaignPrepareState.InPrepare || state == CampaignPrepareState.InPlay);
            gameObject.SetActive(show);
            if (!show)
            {
                return;
            }
            icon.SetData(player);
            labState.text = state == CampaignPrepareState.InPrepare ? "准备中" : "战斗中";
        }
    }
}
