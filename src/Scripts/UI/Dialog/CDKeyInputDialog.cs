/*
 * Submits the typed redemption code through Client.System.UseRewardCode and shows the granted
 * items in a GetItem dialog on success. Awake stores the instance that CDKeyButtonOK calls when
 * clicked.
 */
using GameClient;
using UnityEngine;
namespace UI
{
    public class CDKeyInputDialog : MonoBehaviour
    {
        public static CDKeyInputDialog instance;

        public UIWidget topLeft;
        public UIWidget bottomRight;
        public UIWidget inputBK;
        public UILabel labText;
        public UILabel labInit;

        void Awake()
        {
            instance = this;
        }

        void OnDisable()
        {
        }
        public void CheckCDKey()
        {
            // Empty input shows a tip and makes no request.
            if (string.IsNullOrEmpty(labText.text))
            {
                DialogRootController.instance.ShowTipDialog("请输入兑换码");
                return;
            }
            Client.System.UseRewardCode(labText.text, (ret, state, list) =>
            {
                // When ret is false, nothing is shown.
                if (ret)
                {
                    // Only Success with a non-null list closes this dialog; the title and items
                    // are placed in UIInfo before the GetItem dialog opens.
                    if (list != null && state == RewardCodeState.Success)
                    {
                        UIInfo.GetItemDialogTitle = "成功兑换";
                        UIInfo.ShowRewardItemInfoList = list;
                        DialogRootController.instance.CloseDialog();
                        DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
                    }
                    else
                    {
                        // Any other state, or Success without a list, goes to UIInfo.ShowCallBack.
                        UIInfo.ShowCallBack(state);
                    }
                }
            });
        }
    }
}
