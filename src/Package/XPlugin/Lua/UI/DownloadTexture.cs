/*
 * Loads a texture through UResources, either blocking (Load) or with a callback (LoadAsync), and
 * keeps it in Pic; both paths go through SetPic, so a failed request leaves Pic null and a later
 * call tries again.
 */
using UnityEngine;
using XPlugin.Update;
using System;
namespace XPlugin.UI
{
    public class DownloadTexture
    {
        public string URL = string.Empty;
        public string Dir = string.Empty;

        public Texture2D Pic;

        public DownloadTexture(string dir, string url)
        {
            Dir = dir;
            URL = url;
        }

        public void LoadAsync(Action onDone = null)
        {
            // With a texture already held or no URL, nothing is loaded, but onDone still runs, so
            // the callback fires on every path.
            if (Pic != null || string.IsNullOrEmpty(URL))
            {
                if (onDone != null)
                {
                    onDone();
                }
                return;
            }
            UResources.LoadAssetAsync(Dir, URL, (www)=>{
                SetPic(www);
                if (onDone != null)
                {
                    onDone();
                }
            });
        }

        public void Load()
        {
            if (Pic != null || string.IsNullOrEmpty(URL))
            {
                return;
            }
            WWW _www = UResources.LoadAsset(Dir, URL);
            SetPic(_www);
        }

        void SetPic(WWW www)
        {
            // Pic is set, and the asset saved under Dir and URL, only when there is no error and a
            // texture came back.
            if(string.IsNullOrEmpty(www.error) && www.texture!= null)
            {
                Pic = www.texture;
                UResources.SaveAsset(Dir,URL,www);
            }
            else
            {
                Debug.LogError("Download Texture Fail! Error:" + www.error);
            }
        }
    }
}
