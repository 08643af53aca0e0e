using UnityEngine;

namespace XPlugin.Share
{
    // 分享：截屏给分享界面；分享本身由手机系统的分享服务完成，本环境没有，只输出日志
    public static class ShareManager
    {
        public static bool IsSupportShare()
        {
            return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
        }

        public static Texture2D SimpleCaptureScreen()
        {
            Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            tex.name = "ScreenShot";
            return tex;
        }

        public static void Share(object content)
        {
            Debug.Log("[Share] Share " + (content ?? "screen shot") + (IsSupportShare() ? string.Empty : " (no share service on this platform)"));
        }
    }
}
