/*
 * Starts the game on the chosen server. StartGame refuses without a selected server; otherwise it
 * asks Network to start. On a true result it shows the loading bar, starts the main menu,
 * registers listeners and sends the enter-game event.
 */
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using XLua;

namespace UI
{
    public class LoginGameButton : MonoBehaviour
    {
        public static void StartGame()
        {
            if (GameClient.Client.Network.NowServer == null)
            {
                TipRootController.instance.ShowErrorTip("请选择服务器后再登陆游戏", null);
                return;
            }
            // A false result takes no action in this callback.
            GameClient.Client.Network.OnStartGame(ret =>
            {
                if (ret == true)
                {

                    LoadRootController.instance.ShowLoad(LoadType.LoadingBar);
                    UpdateUIManager.StartMainMenu();

                    GameClient.WsClient.Ins.IsShowWating = true;
                    UIInfo.RegisterPlayerUpgrade();
                    MainNGUIController.Instance.RegisterListener();

                    // 发送登陆成功事件
                    GameClient.Client.EventMgr.SendEvent(GameClient.EventEnum.System_EnterGame);

                    // On a first start, the main menu and its background scene are not opened
                    // here.
                    if (!UIInfo.IsFirstStart)
                    {
                        MenuRootController.instance.ShowMenu(MenuType.Main, false, 1);
                        MainNGUIController.Instance.LoadSceneAsync(SceneName.MenuBGScene);
                    }
                }
            });
        }

        private void OnClick()
        {
            StartGame();
        }
    }
}
