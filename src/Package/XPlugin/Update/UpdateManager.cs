using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using XPlugin.Common;
using XPlugin.Data.Json;

namespace XPlugin.Update
{
    // 版本更新检查与补丁下载
    // 检查：POST 表单 VersionCode, PatchVersionCode(已安装的补丁版本), User, Platform, Channel, Access 到更新地址，应答 JSON：
    //   {"Type":"None","IsInReview":false}            无更新 → OnPassUpdate(应答)
    //   {"Type":"Main","Info":"..."}                  主包更新 → OnFindMainUpdate(Info)，GoToMainUpdate 打开 "Url"
    //   {"Type":"Patch","Info":"...","Size":KB,"Patches":[{"Name","Version","Url","Size"}]}
    //                                                 补丁 → OnFindPatchUpdate(Info, Size)，GotoPatchUpdate 下载
    //   网络失败或应答无法解析 → OnError(ErrorCode)
    public class UpdateManager
    {
        /// <summary>
        /// Renaming this key makes installed patches read as version 0.
        /// </summary>
        private const string PatchVersionKey = "XPlugin.Update.PatchVersionCode";

        private static UpdateManager ins;

        public static UpdateManager Ins
        {
            get
            {
                if (ins == null)
                    ins = new UpdateManager();
                return ins;
            }
        }

        /// <summary>
        /// One shared client for checks and downloads; each request gives up after 15 seconds.
        /// </summary>
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        private IUpdateListener listener;
        private JObject answer;

        // 已安装的补丁版本
        public int PatchVersionCode
        {
            get { return PlayerPrefs.GetInt(PatchVersionKey, 0); }
            private set
            {
                PlayerPrefs.SetInt(PatchVersionKey, value);
                // Saved at once so the version survives a crash right after patching.
                PlayerPrefs.Save();
            }
        }

        public string PatchDir
        {
            get { return Application.persistentDataPath + "/patch/"; }
        }

        public void CheckUpdate(int versionCode, string url, Dictionary<object, object> args, IUpdateListener listener)
        {
            this.listener = listener;
            // Cleared so a stale answer can't drive GoToMainUpdate or GotoPatchUpdate while this
            // check runs.
            answer = null;
            Dictionary<string, string> form = new Dictionary<string, string>();
            form["VersionCode"] = versionCode.ToString();
            form["PatchVersionCode"] = PatchVersionCode.ToString();
            if (args != null)
            {
                // Extra args are written last, so a key such as "VersionCode" overrides the values
                // above.
                foreach (KeyValuePair<object, object> kv in args)
                    form[Convert.ToString(kv.Key)] = Convert.ToString(kv.Value);
            }
            XPluginRunner.Run(DoCheck(url, form));
        }

        private IEnumerator DoCheck(string url, Dictionary<string, string> form)
        {
            Task<string> task = PostAsync(url, form);
            // The task is polled on each iteration instead of awaited, so listener calls come from
            // the runner and not from a thread-pool continuation.
            while (!task.IsCompleted)
                yield return null;

            if (task.IsFaulted || task.IsCanceled)
            {
                Debug.LogError("[Update] Check update failed: " + (task.Exception != null ? task.Exception.GetBaseException().Message : "canceled"));
                listener.OnError(ErrorCode.NET_CONNECT_ERROR);
                yield break;
            }

            JObject json = JObject.OptParse(task.Result);
            // A reply without "Type" is treated as malformed, not as no update.
            if (json == null || !json.ContainsKey("Type"))
            {
                Debug.LogError("[Update] Bad update answer: " + task.Result);
                listener.OnError(ErrorCode.NET_MSG_ERROR);
                yield break;
            }
            // Kept before dispatch so the Go methods can read Url and Patches from it.
            answer = json;

            switch (GetUpdateType(json["Type"].OptString()))
            {
                case UpdateType.MainPak:
                    listener.OnFindMainUpdate(json["Info"].OptString());
                    break;
                case UpdateType.Patch:
                    listener.OnFindPatchUpdate(json["Info"].OptString(), json["Size"].OptFloat());
                    break;
                default:
                    listener.OnPassUpdate(json);
                    break;
            }
        }

        private static UpdateType GetUpdateType(string type)
        {
            switch (type)
            {
                case "Main":
                    return UpdateType.MainPak;
                case "Patch":
                    return UpdateType.Patch;
                // Unknown or missing types count as no update and reach OnPassUpdate.
                default:
                    return UpdateType.NoUpdate;
            }
        }

        private static async Task<string> PostAsync(string url, Dictionary<string, string> form)
        {
            using (FormUrlEncodedContent content = new FormUrlEncodedContent(form))
            using (HttpResponseMessage response = await http.PostAsync(url, content).ConfigureAwait(false))
            {
                // Non-2xx statuses throw, which DoCheck reports as NET_CONNECT_ERROR.
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }

        // 主包更新：打开应答里的下载地址
        public void GoToMainUpdate()
        {
            // A missing Url gives null here and is caught below.
            string url = answer == null ? null : answer["Url"].OptString(null);
            if (string.IsNullOrEmpty(url))
            {
                Debug.LogError("[Update] No main update url");
                return;
            }
            Application.OpenURL(url);
        }

        // 下载应答中的补丁，校验大小，记下补丁版本，然后通过更新
        public void GotoPatchUpdate()
        {
            // A None or Main answer also passes this check. DoPatch then finds no Patches and
            // passes the update without downloading.
            if (answer == null)
            {
                Debug.LogError("[Update] GotoPatchUpdate without a patch answer");
                return;
            }
            XPluginRunner.Run(DoPatch());
        }

        private IEnumerator DoPatch()
        {
            List<Patch> patches = new List<Patch>();
            // Non-object entries are skipped, and a missing "Patches" gives an empty list.
            foreach (JToken item in answer["Patches"].OptArray())
            {
                if (item.IsObject)
                    patches.Add(new Patch(item.AsObject()));
            }
            Directory.CreateDirectory(PatchDir);

            for (int i = 0; i < patches.Count; i++)
            {
                Patch patch = patches[i];
                // Progress is 0 before and 1 after each file, and the file index is 1-based.
                listener.OnPatchDownloadProgress(patch.Name, 0, i + 1, patches.Count);
                Task<byte[]> task = http.GetByteArrayAsync(patch.Url);
                while (!task.IsCompleted)
                    yield return null;
                if (task.IsFaulted || task.IsCanceled)
                {
                    listener.OnPatchDownloadFail(task.Exception != null ? task.Exception.GetBaseException().Message : "canceled");
                    yield break;
                }
                string error = null;
                try
                {
                    // Rejects names that resolve outside PatchDir, such as "../x".
                    string path = Path.GetFullPath(PatchDir + patch.Name);
                    if (!path.StartsWith(Path.GetFullPath(PatchDir), StringComparison.Ordinal))
                        throw new IOException("Invalid patch name: " + patch.Name);
                    // Names may contain subfolders, which are created here.
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllBytes(path, task.Result);
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                // Reported after the catch, so an exception thrown by the listener is not turned
                // into a write error.
                if (error != null)
                {
                    listener.OnPatchDownloadFail(error);
                    yield break;
                }
                listener.OnPatchDownloadProgress(patch.Name, 1, i + 1, patches.Count);
            }
            listener.OnPatchDownloadFinish();

            listener.OnVerifyStart();
            foreach (Patch patch in patches)
            {
                FileInfo file = new FileInfo(PatchDir + patch.Name);
                // A Size of 0 or a missing Size skips the length check, so only existence is
                // required.
                if (!file.Exists || (patch.Size > 0 && file.Length != patch.Size))
                {
                    listener.OnVerifyFail();
                    yield break;
                }
            }
            listener.OnVerifySuccess();

            // The stored version only grows. For example, installed 3 with patches 4 and 6 gives
            // 6, and it is written only after every file has been verified.
            int version = PatchVersionCode;
            foreach (Patch patch in patches)
                version = Math.Max(version, patch.Version);
            PatchVersionCode = version;

            // The same answer object goes to OnPassUpdate as after a check with no update.
            listener.OnPassUpdate(answer);
        }
    }
}
