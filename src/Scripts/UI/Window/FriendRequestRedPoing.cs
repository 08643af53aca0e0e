/*
 * Shows or hides a red-dot sprite by setting its alpha to 1 or 0 whenever the friend request mark
 * changes, and listens only while enabled.
 */
using UnityEngine;
using GameClient;
namespace UI
{
	public class FriendRequestRedPoing : MonoBehaviour
	{ 
		public UISprite sprRedPoint;
		public void IsRedPointShow(bool _isShow)
		{
			if (this.sprRedPoint != null) {
				this.sprRedPoint.alpha =  _isShow  ? 1 : 0;
			}
		}
		public void OnEnable()
		{
			Client.Friend.RequestMark.OnChange += this.IsRedPointShow;
		}

		public void OnDisable()
		{
			Client.Friend.RequestMark.OnChange -= this.IsRedPointShow;

		}
	}
}
