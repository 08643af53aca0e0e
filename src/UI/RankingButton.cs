/*
 * Opens the Ranking menu if the leaderboard function is unlocked, first preselecting this button's
 * ranking type unless it is None; otherwise it shows the function's description as a tip.
 */
using UnityEngine;
using GameClient;

namespace UI
{

    /// <summary>
    /// 打开排行榜菜单
    /// </summary>
    public class RankingButton : MonoBehaviour
    {
        public UIRankingType type=UIRankingType.None;
        void OnClick()
        {
            //功能开放验证
            SystemFunc func = Client.Leaderboard.GetFunc();
            if (func.Unlocked)
            {
                if (type != UIRankingType.None)
                {
                    UIInfo.ShowUIRankingType = type;
                }
                MenuRootController.instance.ShowMenu(MenuType.Ranking, false, 1);
            }
            else
            {
                DialogRootController.instance.ShowTipDialog(func.Description);
            }
        }
    }

}
