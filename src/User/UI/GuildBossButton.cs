/*
 * Opens the guild boss panel on click, and shows a red dot that follows the guild boss notify
 * mark, subscribing only while the button is enabled.
 */
using UnityEngine;

namespace UI
{
    public class GuildBossButton : MonoBehaviour
    {
        public GameObject redPoint;

        void OnEnable()
        {
            GameClient.Client.GuildBoss.NotifyMark.OnChange += SetRedPoint;
        }

        void OnDisable()
        {
            GameClient.Client.GuildBoss.NotifyMark.OnChange -= SetRedPoint;
        }

        void OnClick()
        {
            GuildBossBoard.Show();
        }

        #region UI
        void SetRedPoint(bool isShow)
        {
            redPoint.SetActive(isShow);
        }
        #endregion
    }
}
