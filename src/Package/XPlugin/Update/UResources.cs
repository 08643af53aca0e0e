using System;
using System.Collections;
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
            yield return null;
            if (onDone != null)
                onDone(!string.IsNullOrEmpty(sceneName));
        }
    }
}
