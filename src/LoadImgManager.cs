/*
 * Keeps one DownloadTexture per URL under the cache's Img folder. Every load request goes through
 * that entry, and DeleteImg drops one entry or all of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.UI;

namespace GameClient
{
    /// <summary>
    /// 网络图片：按URL下载（存到缓存目录Img/），已加载的图片留在内存
    /// </summary>
    public class LoadImgManager : Singleton<LoadImgManager>
    {
        /// <summary>
        /// Entries stay until DeleteImg removes them, so a URL requested again reuses its object.
        /// </summary>
        private Dictionary<string, DownloadTexture> imgs = new Dictionary<string, DownloadTexture>();

        public void LoadImage(string url, Action<Texture2D> onDone)
        {
            DownloadTexture img;
            if (!imgs.TryGetValue(url, out img))
            {
                img = new DownloadTexture(CacheFile.RootDir + "Img/", url);
                imgs[url] = img;
            }
            // LoadAsync runs even for a cached entry, and the callback receives whatever Pic holds
            // when loading completes.
            img.LoadAsync(() =>
            {
                if (onDone != null)
                    onDone(img.Pic);
            });
        }

        /// <summary>
        /// 释放已加载的图片，url为null时全部释放
        /// </summary>
        public void DeleteImg(string url)
        {
            // A null url clears every cached entry; any other url removes only its own.
            if (url == null)
                imgs.Clear();
            else
                imgs.Remove(url);
        }
    }
}
