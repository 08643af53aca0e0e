/*
 * Posts Unity WWWForm data with a shared HttpClient and hands the results back on the main thread.
 * SendRequest starts a coroutine that launches PostAsync and polls the task once per frame. When
 * the task ends, the coroutine fills a WebRequest and passes it to the callback. The manager
 * object is created on first use and kept across scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using UnityEngine;

namespace GameClient
{
    // 一次 HTTP 请求的结果
    public class WebRequest
    {
        public string url;
        public bool Success;
        public string content;
        public string errMsg;
    }

    // HTTP 表单请求：POST 表单，完成后在帧循环里回调
    public class WebRequestMgr : MonoBehaviour
    {
        private static WebRequestMgr ins;

        public static WebRequestMgr Ins
        {
            get
            {
                if (ins == null)
                {
                    GameObject go = new GameObject("WebRequestMgr");
                    DontDestroyOnLoad(go);
                    ins = go.AddComponent<WebRequestMgr>();
                }
                return ins;
            }
        }

        /// <summary>
        /// One client serves all requests, with a 15 second timeout.
        /// </summary>
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        public void SendRequest(string url, WWWForm form, Action<WebRequest> callback)
        {
            StartCoroutine(DoRequest(url, form, callback));
        }

        private IEnumerator DoRequest(string url, WWWForm form, Action<WebRequest> callback)
        {
            WebRequest request = new WebRequest { url = url };
            Task<string> task = PostAsync(url, form);
            // Polling from a coroutine keeps the callback on Unity's main thread, even though the
            // HTTP work runs elsewhere.
            while (!task.IsCompleted)
                yield return null;
            if (task.IsFaulted || task.IsCanceled)
            {
                request.Success = false;
                // A timeout or cancellation leaves the task canceled with no Exception, so the
                // message names the URL instead.
                request.errMsg = task.Exception != null ? task.Exception.GetBaseException().Message : "Request canceled: " + url;
            }
            else
            {
                request.Success = true;
                request.content = task.Result;
            }
            if (callback != null)
                callback(request);
        }

        private static async Task<string> PostAsync(string url, WWWForm form)
        {
            // A null form sends an empty body; otherwise the form bytes are sent with the form's
            // own Content-Type header.
            using (ByteArrayContent body = new ByteArrayContent(form != null ? form.data : new byte[0]))
            {
                if (form != null)
                {
                    foreach (KeyValuePair<string, string> header in form.headers)
                    {
                        if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                            body.Headers.ContentType = MediaTypeHeaderValue.Parse(header.Value);
                    }
                }
                // ConfigureAwait(false) lets the continuations run off the main thread; only the
                // coroutine touches Unity objects.
                using (HttpResponseMessage response = await http.PostAsync(url, body).ConfigureAwait(false))
                {
                    // A non-success status throws here, so DoRequest reports it as a failure.
                    response.EnsureSuccessStatusCode();
                    return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                }
            }
        }
    }
}
