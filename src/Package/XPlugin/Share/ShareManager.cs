/*
 * Reports sharing as always supported, makes a screen-sized RGB24 texture without mipmaps for a
 * screenshot, and logs what would be shared.
 */
using UnityEngine;

namespace XPlugin.Share
{
    // 分享：截屏给分享界面；分享本身由手机系统的分享服务（设备）完成，这里是它的替身：总是支持，分享只输出日志
    public static class ShareManager
    {
        public static bool IsSupportShare()
        {
            return true;
        }

        public static Texture2D SimpleCaptureScreen()
        {
            Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            tex.name = "ScreenShot";
            return tex;
        }

        public static void Share(object content)
        {
            // A null content is logged as "screen shot".
            Debug.Log("[Share] Share " + (content ?? "screen shot"));
        }
    }
}
