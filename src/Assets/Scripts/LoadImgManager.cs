using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace GameClient
{
    /// <summary>
    /// 网络图片加载：下载后缓存到本地 Img 目录，之后从缓存读取
    /// </summary>
    public class LoadImgManager : Singleton<LoadImgManager>
    {
        private const string CacheDir = "Img";

        private Dictionary<string, Texture2D> loaded = new Dictionary<string, Texture2D>();

        /// <summary>
        /// 加载图片，失败时回调 null
        /// </summary>
        public void LoadImage(string url, Action<Texture> onDone)
        {
            StartCoroutine(Load(url, onDone));
        }

        /// <summary>
        /// 删除缓存的图片，url 为 null 时删除全部
        /// </summary>
        public void DeleteImg(string url)
        {
            if (url == null)
            {
                loaded.Clear();
                CacheFile.DeleteDir(CacheDir);
            }
            else
            {
                loaded.Remove(url);
                CacheFile.DeleteFile(CachePath(url));
            }
        }

        private IEnumerator Load(string url, Action<Texture> onDone)
        {
            Texture2D tex;
            if (!loaded.TryGetValue(url, out tex))
            {
                string path = CachePath(url);
                bool cached = CacheFile.IsFileExist(path);
                WWW www = new WWW(cached ? "file://" + Path.Combine(CacheFile.RootDir, path) : url);
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    tex = www.texture;
                    if (tex != null)
                    {
                        loaded[url] = tex;
                        if (!cached)
                        {
                            CacheFile.Save(path, www.bytes);
                        }
                    }
                }
                else
                {
                    Debug.LogError("Load image failed: " + url + " " + www.error);
                }
            }
            if (onDone != null)
            {
                onDone(tex);
            }
        }

        private static string CachePath(string url)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(url));
                StringBuilder name = new StringBuilder();
                foreach (byte b in hash)
                {
                    name.Append(b.ToString("x2"));
                }
                return Path.Combine(CacheDir, name.ToString());
            }
        }
    }
}
