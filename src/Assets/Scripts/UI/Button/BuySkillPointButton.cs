/*
 * Handles a request to gain skill points. When the buy function is unlocked, the player's skill
 * potion is preferred and gem purchase is offered only when no potion is held; when it is locked,
 * the function's unlock tip is shown instead. Each branch asks for confirmation in a Notice dialog
 * whose confirm callback first closes the dialog and then starts an asynchronous request.
 * CharacterBoard is refreshed only when that request reports success. Awake publishes the
 * component through a static field so other code can call BuySkillPoint without a click.
 */
using UnityEngine;
using GameClient;
using XLua;

namespace UI
{
    public class BuySkillPointButton : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake; if several of these buttons exist, the last one to wake is the one
        /// kept here.
        /// </summary>
        public static BuySkillPointButton instance;

        void Awake()
        {
            instance = this;
        }

        void OnClick()
        {
            BuySkillPoint();
        }

        public void BuySkillPoint()
        {
            if (Client.Hero.SkillPoint.GetBuyFunc().Unlocked)
            {
                var data = Client.Item.FindItemByType(ItemType.SkillPotion);
                // The potion branch needs both a found item and a positive count; a missing item
                // or a zero stack falls through to the gem purchase offer.
                if (data != null && data.NowAmount > 0)
                {
                    // The point count shown is ItemParam.Value truncated to int, so a value of 5.0
                    // is displayed as 5.
                    DialogRootController.instance.ShowDialog(DialogType.Notice, string.Format("是否使用{0}，增加{1}点技能点？", data.Name, (int)data.ItemParam.Value), delegate {
                            DialogRootController.instance.CloseDialog();
                            // Consumes exactly one potion; the board is redrawn only when the
                            // callback passes true.
                            data.MyInfo.Use(1, null, delegate(bool ret){
                            if (ret)
                            {
                                CharacterBoard.instance.DataUpdate();
                            }
                        });
                    });
                }
                else
                {
                    DialogRootController.instance.ShowDialog(DialogType.Notice, string.Format("您没有足够的技能点。\n购买{0}点技能点需要花费 {1} 钻石\n是否购买？（今日已购买{2}次）",
                            Client.Hero.SkillPoint.BuySpAmount, Client.Hero.SkillPoint.BuyGemCost, Client.Hero.SkillPoint.TodayBuyTimes),
                        delegate
                        {
                            DialogRootController.instance.CloseDialog();
                            // The purchase state is read after the player confirms, so it reflects
                            // gems and points at that moment rather than when the dialog opened.
                            switch (Client.Hero.SkillPoint.GetBuyState())
                            {
                                case SkillPointBuyState.CanBuy:
                                    Client.Hero.SkillPoint.BuySkillPoint(delegate(bool ret)
                                   {
                                       if (ret)
                                       {
                                           CharacterBoard.instance.DataUpdate();
                                       }
                                   });
                                    break;
                                case SkillPointBuyState.NoGem:
                                    UIInfo.ShowNoGemTip();
                                    break;
                                // Any state not listed in this switch matches no case, so
                                // confirming only closes the dialog.
                                case SkillPointBuyState.WillOverflow:
                                    DialogRootController.instance.ShowTipDialog("剩余技能点过多，请多消耗一些技能点");
                                    break;
                            }
                        });
                }
            }
            else
            {
                UIInfo.ShowFuncTip(Client.Hero.SkillPoint.GetBuyFunc());
            }
        }
    }
}
