/*
 * Prepares a share card: hides the goHide objects, fills the nickname and the server ID and name,
 * then captures the screen into texScreenShot. Once the capture is done it runs and clears the
 * one-shot UIInfo.OnBackCaptureScreen callback and shows the hidden objects again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using XPlugin.Share;

namespace UI
{
	public class ShareDialog : MonoBehaviour
	{

		public UITexture texGameTitle;
		public UITexture texScreenShot;
		public UILabel labName;
		public UILabel labServer;
		public GameObject[] goHide;

		void OnEnable ()
		{
			InitInfo();
			StartCoroutine(CaptureScreen());
		}

		private void InitInfo ()
		{
			EnableHideGameObjects(false);
			
			labName.text = GameClient.Client.Me.Nickname;
			labServer.text = GameClient.Client.Network.NowServer.ID + "区 " + GameClient.Client.Network.NowServer.Name;
		}

		private IEnumerator CaptureScreen ()
		{
			// Waits two frame ends so that the hidden objects and new labels are drawn before the
			// capture.
			yield return new WaitForEndOfFrame ();
			yield return new WaitForEndOfFrame ();
			texScreenShot.mainTexture = ShareManager.SimpleCaptureScreen();
			yield return null;
			if(UIInfo.OnBackCaptureScreen != null)
			{
				UIInfo.OnBackCaptureScreen();
				// Cleared after the call so it runs only for this capture.
				UIInfo.OnBackCaptureScreen = null;
			}
			EnableHideGameObjects(true);
		}

		void EnableHideGameObjects(bool isEnable)
		{
			// Null entries in goHide are skipped.
			foreach(GameObject t in goHide)
			{
				if(t != null)
				{
					t.SetActive(isEnable);
				}
			}
		}
		
		public void BtnShare ()
		{
			ShareManager.Share(null);
		}

	}
}
