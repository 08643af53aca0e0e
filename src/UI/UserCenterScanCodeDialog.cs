/*
 * Shows a QR code for a URL passed in through the static Show. On enable, the texture is
 * re-encoded only when the URL differs from the last one encoded, so reopening with the same URL
 * reuses the texture.
 */
using UnityEngine;

namespace UI
{
	public class UserCenterScanCodeDialog : MonoBehaviour {

		public UITexture codeTexture;
		public Color darkColor = new Color(0, 0, 0, 1);
		public Color lightColor = new Color(1, 1, 1, 1);
		
		string _codeUrl;
		public string mCodeUrl {
			get {
				return _codeUrl;
			}
			set {
				_codeUrl = value;
			}
		}
		
		static string gCodeUrl;
		public static void Show (string url) 
		{
			// Kept static so the instance can read it in OnEnable once the dialog opens.
			gCodeUrl = url;
			DialogRootController.instance.ShowDialog(DialogType.UserCenterScanCode, false);
		}
		
		#region In Out Function
		
		void OnEnable()
		{
			SetData();
		}

		public void SetData()
		{
            if (CheckDiff())
            {
    			mCodeUrl = gCodeUrl;
    			Texture2D model = QRGenerator.EncodeString(mCodeUrl, darkColor, lightColor);
    			codeTexture.mainTexture = model;
            }
		}
		
		#endregion

		private bool CheckDiff()
		{
			// True on the first use, while mCodeUrl is still empty, or when the stored URL
			// compares unequal to the new one.
			return string.IsNullOrEmpty(mCodeUrl) || mCodeUrl.CompareTo(gCodeUrl) != 0;
		}
	}
	
}
