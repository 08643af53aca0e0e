/*
 * Buys a gem revive on a boss-style map, either at once when the world-boss auto-buy button exists
 * with auto on, or when BuyLife is called.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class EvilArenaBuyLife : MonoBehaviour
    {
        public UILabel labPrice;
        void OnEnable()
        {
            if (WorldBossAutoBuyLifeButton.instance != null && WorldBossAutoBuyLifeButton.instance.isAuto)
            {
                DialogRootController.instance.ShowTipDialog("购买复活中...");
                BuyLife();
            }

        }
        public void BuyLife()
        {
            var evilArena = Client.Game.MapInfo as BossInfo;
            // The gem balance is cast to int before comparing, and a balance equal to the cost is
            // enough; success hides this panel, failure leaves it open with a tip.
            if (evilArena.GemReviveCost <= (int)Client.Me.Gem.Amount)
            {
                evilArena.GemRevive((ret) =>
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
