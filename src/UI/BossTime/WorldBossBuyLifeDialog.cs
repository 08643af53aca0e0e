/*
 * Revive-purchase dialog shared by world and guild boss modes. On enable it shows the gem cost for
 * the current mode and, if the auto-buy toggle is on, buys at once. BuyLife compares the cost with
 * the player's gems, then requests a revive and hides the dialog on success.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class WorldBossBuyLifeDialog : MonoBehaviour
    {
        public UILabel labTime;
        public UILabel labPrice;

        private void OnEnable()
        {
            // Any other mode leaves the price label unchanged.
            switch (Client.Game.Mode)
            {
                case GameMode.WorldBoss:
                    labPrice.text = UIInfo.ShowWorldBossInfo.GemReviveCost.ToString();
                    break;
                case GameMode.GuildBoss:
                    labPrice.text = GuildBossBoard.BossInfo.GemReviveCost.ToString();
                    break;
                default:
                    break;
            }
            

            // Auto-buy triggers every time the dialog is enabled while the toggle is on.
            if (WorldBossAutoBuyLifeButton.instance != null && WorldBossAutoBuyLifeButton.instance.isAuto)
            {
                DialogRootController.instance.ShowTipDialog("自动购买复活中...");
                BuyLife();
            }
        }

        public void BuyLife()
        {
            // The cost is checked against the active map's BossInfo, not the source used for the
            // label above.
            BossInfo info = Client.Game.MapInfo as BossInfo;

            if (info.GemReviveCost <= (int)Client.Me.Gem.Amount)
            {
                info.GemRevive((ret) =>
                {
                    if (ret)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        DialogRootController.instance.ShowTipDialog("购买失败");
                    }
                });
            }
            else
            {
                UIInfo.ShowNoGemTip();
            }
            
        }
    }
}
