/*
 * Shows or hides a red-dot sprite through alpha 1 or 0 as the friend mark changes. It subscribes
 * on enable and unsubscribes on disable, so a disabled object gets no updates.
 */
using UnityEngine;
using GameClient;
namespace UI
{
    public class MyFriendRedPoint : MonoBehaviour
    {
        public UISprite sprRedPoint;
        public void IsRedPointShow(bool _isShow)
        {
            if (this.sprRedPoint != null)
            {
                this.sprRedPoint.alpha = _isShow ? 1 : 0;
            }
        }
        public void OnEnable()
        {
            Client.Friend.FriendMark.OnChange += this.IsRedPointShow;
        }

        public void OnDisable()
        {
            Client.Friend.FriendMark.OnChange -= this.IsRedPointShow;

        }
    }
}
