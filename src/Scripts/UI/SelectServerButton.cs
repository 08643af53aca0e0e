/*
 * Shows the selected server on enable. On click it fetches the server list behind a waiting
 * indicator and opens the server list panel only if the fetch succeeds.
 */
using UnityEngine;
using XLua;

namespace UI
{
    public class SelectServerButton : MonoBehaviour
    {
        public UILabel labName;
        public UILabel labTag;

        private void OnEnable()
        {
            if (GameClient.Client.Network.NowServer != null)
            {
                // The label reads the server ID, a zone suffix, then the name; with no server
                // selected, a placeholder is shown and the tag is cleared.
                labName.text = GameClient.Client.Network.NowServer.ID + "区 " + GameClient.Client.Network.NowServer.Name;
                labTag.text = GameClient.Client.Network.NowServer.Tag;
            }
            else
            {
                labName.text = "暂无服务器";
                labTag.text = string.Empty;
            }
        }

        private void OnClick()
        {
            GameClient.Client.Network.ShowWaiting();
            GameClient.Client.Network.FetchServerList(ret =>
            {
                // The waiting indicator closes whether or not the fetch succeeded.
                GameClient.Client.Network.CloseWaiting();
                if (ret == true)
                {
                    LoadRootController.instance.ShowLoad(LoadType.ServerList);
                }
            });
        }
    }
}
