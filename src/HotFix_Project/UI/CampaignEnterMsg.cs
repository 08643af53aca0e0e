/*
 * Turns the result of a campaign entry check into feedback for the player. Every blocking state
 * shows a tip and the allowed state shows nothing, so callers can pass any result without checking
 * it first.
 */
namespace UI
{
    using UnityEngine;

    using GameClient;
    using XLua;

    /// <summary>
    /// 根据关卡进入状态显示提示。
    /// </summary>
    [Hotfix]
    public class CampaignEnterMsg : MonoBehaviour
    {
        /// <summary>
        /// Static, so it is called on the type without a component instance. It only shows feedback
        /// and does not block or start the entry itself.
        /// </summary>
        public static void ShowEnterState(CampaignEnterState state)
        {
            switch (state)
            {
                // The allowed state shows no dialog.
                case CampaignEnterState.CanEnter:
                    break;
                case CampaignEnterState.Locked:
                    DialogRootController.instance.ShowTipDialog("该地图未解锁");
                    break;
                // Gem and stamina shortages go to UIInfo helpers instead of a fixed text tip.
                case CampaignEnterState.NoGem:
                    UIInfo.ShowNoGemTip();
                    break;
                case CampaignEnterState.RequireLevel:
                    DialogRootController.instance.ShowTipDialog("团队等级不足");
                    break;
                case CampaignEnterState.RequireThreeStar:
                    DialogRootController.instance.ShowTipDialog("需要先完成普通模式三星");
                    break;
                case CampaignEnterState.Limited:
                    DialogRootController.instance.ShowTipDialog("今日挑战次数达到上限");
                    break;
                case CampaignEnterState.NeedStamina:
                    UIInfo.ShowNoStaminaTip();
                    break;
                case CampaignEnterState.NoSweepTicket:
                    DialogRootController.instance.ShowTipDialog("扫荡券数量不足");
                    break;
                case CampaignEnterState.NotToday:
                    DialogRootController.instance.ShowTipDialog("章节今日不开启");
                    break;
                // Any value not matched above still gets a generic error tip rather than being
                // ignored.
                default:
                    DialogRootController.instance.ShowTipDialog("未知错误");
                    break;
            }
        }
    }
}
