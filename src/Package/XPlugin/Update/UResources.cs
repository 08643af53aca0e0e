/*
 * Loads packaged assets through Resources, warning for each missing path, and fetches remote
 * content through WWW with a disk cache. Remote items are keyed by a file name hashed from the
 * URL: Request reads the cached file when present and downloads otherwise, SaveAsset writes a
 * successful download there, and RemoveAsset deletes it. Async calls hand a coroutine to
 * XPluginRunner.Run and call back once the load or request finishes.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using UnityEngine;
using XPlugin.Common;

namespace XPlugin.Update
{
    // 资源加载入口：包内资源走 Resources；远程图片等下载资源缓存在本地目录
    public static class UResources
    {
        public static T Load<T>(string path) where T : UnityEngine.Object
        {
            T asset = Resources.Load<T>(path);
            if (asset == null)
                Debug.LogWarning("[UResources] Not found: " + path + " (" + typeof(T).Name + ")");
            return asset;
        }

        public static UnityEngine.Object Load(string path)
        {
            UnityEngine.Object asset = Resources.Load(path);
            if (asset == null)
                Debug.LogWarning("[UResources] Not found: " + path);
            return asset;
        }

        public static void LoadAsync(string path, Action<UnityEngine.Object> onDone)
        {
            XPluginRunner.Run(DoLoadAsync(path, onDone));
        }

        private static IEnumerator DoLoadAsync(string path, Action<UnityEngine.Object> onDone)
        {
            ResourceRequest req = Resources.LoadAsync(path);
            // Yielding the request resumes once the load has finished, so req.asset is final here.
            yield return req;
            if (req.asset == null)
                Debug.LogWarning("[UResources] Not found: " + path);
            if (onDone != null)
                onDone(req.asset);
        }

        // 请求场景资源：场景随包发布，下一帧回报可以加载
        public static void ReqSceneAsync(string sceneName, Action<bool> onDone)
        {
            XPluginRunner.Run(DoReqScene(sceneName, onDone));
        }

        private static IEnumerator DoReqScene(string sceneName, Action<bool> onDone)
        {
            // Waiting one frame makes the callback asynchronous; the result only checks that a
            // name was given.
            yield return null;
            if (onDone != null)
                onDone(!string.IsNullOrEmpty(sceneName));
        }

        #region 下载资源：远程地址的内容缓存在 dir 目录，文件名为地址的 MD5

        private static string CachePath(string dir, string url)
        {
            using (MD5 md5 = MD5.Create())
            {
                // The MD5 of the UTF-8 URL, as 32 lowercase hex characters, becomes a fixed-length
                // file name without path characters; a null URL hashes like an empty one.
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(url ?? string.Empty));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2"));
                return Path.Combine(dir, sb.ToString());
            }
        }

        // 有缓存读缓存，否则下载
        private static WWW Request(string dir, string url)
        {
            string file = CachePath(dir, url);
            // The cached copy is read through a file URL built from the full path, so callers get
            // a WWW either way.
            if (File.Exists(file))
                return new WWW("file://" + Path.GetFullPath(file));
            return new WWW(url);
        }

        // 同步取得（等待下载完成）
        public static WWW LoadAsset(string dir, string url)
        {
            WWW www = Request(dir, url);
            // This polls every millisecond and blocks the calling thread until the request
            // completes.
            while (!www.isDone)
                Thread.Sleep(1);
            return www;
        }

        public static void LoadAssetAsync(string dir, string url, Action<WWW> onDone)
        {
            XPluginRunner.Run(DoLoadAsset(Request(dir, url), onDone));
        }

        private static IEnumerator DoLoadAsset(WWW www, Action<WWW> onDone)
        {
            yield return www;
            if (onDone != null)
                onDone(www);
        }

        public static void SaveAsset(string dir, string url, WWW www)
        {
            // Failed or missing downloads are never cached.
            if (www == null || !string.IsNullOrEmpty(www.error))
                return;
            string file = CachePath(dir, url);
            // Creates the cache directory on first save; an existing file for the same URL is
            // overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, www.bytes);
        }

        public static void RemoveAsset(string dir, string url)
        {
            string file = CachePath(dir, url);
            if (File.Exists(file))
                File.Delete(file);
        }

        #endregion
    }
}
