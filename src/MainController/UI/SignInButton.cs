/*
 * On click, refreshes the sign-in data. When that succeeds, it opens the sign-in dialog, or shows
 * a wait tip if the month's list is still null.
 */
using UnityEngine;

namespace UI
{
    public class SignInButton : MonoBehaviour
    {

        void OnClick()
        {   
            GameClient.Client.SignIn.RefreshSignIn(OnHttpRequestSignIn);
		}

        static void OnHttpRequestSignIn(bool ret)
        { 
            if(ret)
            {
                if(GameClient.Client.SignIn.SignInList != null)
                {
                    DialogRootController.instance.ShowDialog(DialogType.SignIn);
                }
				else
				{
					DialogRootController.instance.ShowTipDialog("本月签到正在生成中，请稍后再来签到。");					
				}
			}
		}
    }
}
