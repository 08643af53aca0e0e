/*
 * Wires the glory screen's two panels to the client's Glory service. Enabling it asks the service
 * to refresh; when that succeeds it warns if the season is closed and then has the integral board
 * and rank board redraw from the refreshed data.
 */
using UnityEngine;

namespace UI
{
    /* CS.UI.GloryBoard */
    public class GloryBoard : MonoBehaviour
    {
        public static GloryBoard Ins;
        public IntegralBoard integralBoard;
        public RankBoard rankBoard;

        public void Awake()
        {
            // Other panels' callbacks reach this board through Ins, so it must be awake before
            // they run.
            Ins = this;
        }


        public void OnEnable()
        {
            UpdateInfos();
        }


        public void UpdateInfos()
        {
            GameClient.Client.Glory.RefreshInfo((ret) => {
                // A failed refresh leaves both panels showing whatever they last drew.
                if (ret)
                {
                    if (!GameClient.Client.Glory.IsOpen)
                    {
                        DialogRootController.instance.ShowTipDialog("赛季还未开启");
                    }
                    UpdateInfo();
                }
            });
        }

        public void UpdateInfo()
        {
            integralBoard.UpdateInfo();
            rankBoard. UpdateInfo();
        }
        
    }
}
