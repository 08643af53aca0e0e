/*
 * SimplePost starts a WWW POST with the form and hands a coroutine to XPluginRunner.Run, which
 * waits for the request and then calls onResponse once.
 */
using System.Collections;
using UnityEngine;
using XPlugin.Common;

namespace XPlugin.Http
{
    // 简单 HTTP 请求：完成后在帧循环里回调 (error, www)，成功时 error 为 null
    public static class HttpManager
    {
        public static void SimplePost(string url, WWWForm form, OnHttpResponse onResponse)
        {
            XPluginRunner.Run(DoRequest(new WWW(url, form), onResponse));
        }

        private static IEnumerator DoRequest(WWW www, OnHttpResponse onResponse)
        {
            // Yielding the WWW suspends the coroutine until the request finishes.
            yield return www;
            if (onResponse != null)
                onResponse(www.error, www);
        }
    }
}
