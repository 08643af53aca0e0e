// Stand-in for the Unity engine: WWW and WWWForm (real HTTP through HttpClient; file:// read from disk).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }

        /// <summary>The fields url-encoded.</summary>
        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> kv in m_Fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(kv.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    /// <summary>A request started on construction; yield it in a coroutine or poll isDone between frames.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly string m_Url;
        readonly Task m_Task;
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();

        public WWW(string url) : this(url, (byte[])null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                ReadFile(url);
                m_Done = true;
                return;
            }
            m_Task = Task.Run(() => Send(url, postData, headers));
        }

        void ReadFile(string url)
        {
            string path = Uri.UnescapeDataString(url.Substring("file://".Length));
            while (path.StartsWith("//", StringComparison.Ordinal)) path = path.Substring(1);
            if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
            else m_Error = "Couldn't open file " + path;
        }

        async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    string type;
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", headers != null && headers.TryGetValue("Content-Type", out type) ? type : "application/x-www-form-urlencoded");
                }
                if (headers != null)
                    foreach (KeyValuePair<string, string> h in headers)
                        if (h.Key != "Content-Type") req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (HttpResponseMessage resp = await s_Client.SendAsync(req).ConfigureAwait(false))
                {
                    m_Bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    Dictionary<string, string> rh = new Dictionary<string, string>();
                    foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Content.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    rh["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    m_ResponseHeaders = rh;
                    if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e is TaskCanceledException ? "Request timeout" : e.GetBaseException().Message;
            }
            finally { m_Done = true; }
        }

        public override bool keepWaiting { get { return !m_Done; } }

        public bool isDone { get { return m_Done; } }
        /// <summary>
        /// Progress stays at 0.5 until the request is done; Unity reports the fraction downloaded.
        /// </summary>
        public float progress { get { return m_Done ? 1f : 0.5f; } }
        public string error { get { return m_Done ? m_Error : null; } }
        public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
        public string text { get { return m_Done ? Encoding.UTF8.GetString(m_Bytes) : ""; } }

        /// <summary>The downloaded image as a texture (size from the image header), or null.</summary>
        public Texture2D texture
        {
            get
            {
                if (!m_Done || m_Error != null) return null;
                Texture2D t = new Texture2D(2, 2);
                if (!t.LoadImage(m_Bytes)) return null;
                return t;
            }
        }

        /// <summary>
        /// Dispose does nothing here, so a running request keeps going; Unity's Dispose aborts it.
        /// </summary>
        public void Dispose() { }
    }
}
