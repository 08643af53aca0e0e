/*
 * One row of the server grid. SetServerItemData fills it from a ServerInfo, or blanks it for null.
 * A click on a filled row selects that server and closes the load panel.
 */
using System;
using UnityEngine;
using XLua;

namespace UI
{
    public class ServerItem : MonoBehaviour
    {
        public UILabel labName;
        public UILabel labTag;
        public UILabel state;
        public UIWidget widget;
        public BoxCollider colButton;
        public UIToggle toggle;

        /// <summary>
        /// Null while the row is empty, and the click and press handlers return early then.
        /// </summary>
        private GameClient.ServerInfo serverInfo;

        private void OnClick()
        {
            if (serverInfo == null) return;
            // Selection uses Index, while the toggle below compares servers by ID.
            GameClient.Client.Network.SelectServer(serverInfo.Index);
            LoadRootController.instance.CloseLoad();
        }

        private void OnPress(bool isButtonDown)
        {
            if (serverInfo == null) return;
        }

        public void SetServerItemData(GameClient.ServerInfo _info)
        {
            serverInfo = _info;
            if (_info != null)
            {
                if (toggle != null)
                {
                    // The toggle is checked only when this server's ID matches the selected
                    // server. startsActive is synced so the toggle's initial state agrees with the
                    // one shown.
                    toggle.Set(GameClient.Client.Network.NowServer != null && serverInfo.ID == GameClient.Client.Network.NowServer.ID);
                    toggle.startsActive = toggle.value;
                }

                // A reused row that was blanked earlier is made visible and clickable again.
                widget.alpha = 1;
                colButton.enabled = true;
                labName.text = _info.ID + "区--" + _info.Name;
                labTag.text = _info.Tag;
                // States other than these four leave state.text as it was.
                switch (_info.State)
                {
                    case GameClient.ServerState.NewServer:
                        state.text = "（新区）";
                        state.color = UIData.ComDarkGreen;
                        break;
                    case GameClient.ServerState.Smooth:
                        state.text = "（流畅）";
                        state.color = UIData.ComDarkGreen;
                        break;
                    case GameClient.ServerState.Full:
                        state.text = "（爆满）";
                        state.color = UIData.ComDarkRed;
                        break;
                    case GameClient.ServerState.Repairing:
                        state.text = "（维护）";
                        state.color = Color.gray;
                        break;
                }
            }
            else
            {
                // An empty padding slot is hidden at alpha 0, and its collider is disabled so it
                // takes no clicks.
                widget.alpha = 0;
                colButton.enabled = false;
                labName.text = string.Empty;
                labTag.text = string.Empty;
                state.text = string.Empty;
            }
        }
    }
}
