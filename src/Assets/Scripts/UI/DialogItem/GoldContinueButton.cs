/*
 * When clicked, starts a batch alchemy run after checking whether the whole batch size can be used
 * now.
 */
using UnityEngine;


namespace UI
{
    public class GoldContinueButton : MonoBehaviour
    {
        void OnClick()
        {
            // The state is checked for the batch count, not for one use. Only CanUse closes the
            // current dialog and hands off to GoldDialog.ShowContinue, and unlisted states do
            // nothing.
            switch (GameClient.Client.Alchemy.GetUseState(GameClient.Client.Alchemy.BatchUseCount))
            {
                case GameClient.AlchemyUseState.CanUse:
                    DialogRootController.instance.CloseDialog();
                    GoldDialog.instance.ShowContinue();
                    break;
                case GameClient.AlchemyUseState.NoGem:
                    UIInfo.ShowNoGemTip();
                    break;
                case GameClient.AlchemyUseState.NoRemainTimes:
                    DialogRootController.instance.ShowTipDialog("今日炼金术已无使用次数");
                    break;
                default:
                    break;
            }
        }
    }
}
