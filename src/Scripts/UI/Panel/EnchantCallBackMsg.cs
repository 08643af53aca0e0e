/*
 * Maps a rune stone enchant result to user text in two ways. CheckEnchatState shows a tip dialog,
 * or the gold prompt for NoGold, and CheckEnchatStateStr returns the text as a string. OK shows
 * nothing and returns an empty string.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class EnchantCallBackMsg : MonoBehaviour
    {
        /// <summary>
        /// 强化成功发送成功提示
        /// </summary>
        /// <param name="state"></param>
        public static void CheckEnchatState(RuneStoneIntensifyState state)
        {
            switch (state)
            {
                case RuneStoneIntensifyState.AlreadyMaxLevel:
                    DialogRootController.instance.ShowTipDialog("已强化至满级，无法继续强化");
                    break;
                case RuneStoneIntensifyState.CanNotIntensify:
                    DialogRootController.instance.ShowTipDialog("只能强化绿色及以上的装备");
                    break;
                case RuneStoneIntensifyState.ExpFull:
                    DialogRootController.instance.ShowTipDialog("强化经验已满");
                    break;
                case RuneStoneIntensifyState.MatNotUsed:
                    DialogRootController.instance.ShowTipDialog("未添加材料");
                    break;
                case RuneStoneIntensifyState.MatUsedOut:
                    DialogRootController.instance.ShowTipDialog("此材料已用完");
                    break;
                // NoGold goes through UIInfo.ShowNoGoldTip with a question rather than through a
                // plain tip dialog.
                case RuneStoneIntensifyState.NoGold:
                    UIInfo.ShowNoGoldTip("金币不足，是否使用炼金术？");
                    break;
                //强化成功
                case RuneStoneIntensifyState.OK:
                    // Success shows nothing, and any state not listed here also falls through with
                    // no message.
                    break;
            }
        }

        public static string CheckEnchatStateStr(RuneStoneIntensifyState state)
        {
            switch (state)
            {
                // The same cases as CheckEnchatState, but the text is returned instead of being
                // shown.
                case RuneStoneIntensifyState.AlreadyMaxLevel:
                    return "已强化至满级";
                case RuneStoneIntensifyState.CanNotIntensify:
                    return "只能强化绿色及以上的装备";
                case RuneStoneIntensifyState.ExpFull:
                    return "强化经验已满";
                case RuneStoneIntensifyState.MatNotUsed:
                    return "未添加材料";
                case RuneStoneIntensifyState.MatUsedOut:
                    return "此材料已用完";
                case RuneStoneIntensifyState.NoGold:
                    return "金币不足";
                //强化成功
                case RuneStoneIntensifyState.OK:
                    break;
            }
            // Reached for OK and any unlisted state, so an empty result means there is no message.
            return "";
        }
    }
}
