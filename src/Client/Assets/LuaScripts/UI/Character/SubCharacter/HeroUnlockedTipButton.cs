/*
 * On click, shows a tip if the shown hero isn't unlocked or if the talent upgrade function is
 * locked, using the function's description. Otherwise it hides its own object.
 */
using GameClient;
using UnityEngine;
using XLua;

namespace UI
{
    public class HeroUnlockedTipButton : MonoBehaviour
    {
        void OnClick()
        {
            if (!UIInfo.ShowHeroInfo.IsUnlocked)
            {
                DialogRootController.instance.ShowTipDialog("该英雄还未被召唤");
                return;
            }
            var func = Client.Talent.GetUpgradeFunc();
            if (!func.Unlocked)
            {
                DialogRootController.instance.ShowTipDialog(func.Description);
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }

    }
}
