/*
 * Keeps a local, encrypted cache of server notices and keeps it in step with the notice server.
 * Init loads the cached index and each notice file into noticeDict, and must run before the
 * indexer, Count or GetNoticeList, because noticeDict stays null until then. QueryNotice sends the
 * cached ID and version pairs and hands the reply to UpdateNoticeList, which adds or removes
 * notices and rewrites the index. Picture notices load their images from a hash-named cache file
 * or from their URL.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using XPlugin.Common;
using XPlugin.Data.Json;
using XPlugin.Http;
using XPlugin.Security;
using XPlugin.Update;

namespace GameClient
{
	public class ModNotice : ClientModule
	{
		/// <summary>
		/// Keyed by notice ID, and null until Init runs.
		/// </summary>
		protected Dictionary<int, NoticeInfo> noticeDict;

		/// <summary>
		/// Returns null for an unknown ID instead of throwing.
		/// </summary>
		public NoticeInfo this[int noticeID] 
		{
			get
			{
				NoticeInfo result;
				noticeDict.TryGetValue(noticeID, out result);
				return result;
			}
		}

		public int Count
		{
			get
			{
				return noticeDict.Count;
			}
		}

		public List<NoticeInfo> GetNoticeList(NoticeType type)
		{
			List<NoticeInfo> result = new List<NoticeInfo>();
			foreach (NoticeInfo info in noticeDict.Values)
			{
				if (info.Type == type)
				{
					result.Add(info);
				}
			}
			// Sorts by ascending Index, and breaks ties by descending ID: two notices with Index 1
			// and IDs 5 and 7 come out as 7, then 5.
			result.Sort(delegate(NoticeInfo lhs, NoticeInfo rhs)
				{
					if (lhs == rhs)
						return 0;
					if (lhs.Index != rhs.Index)
						return lhs.Index < rhs.Index ? -1 : 1;
					return lhs.ID < rhs.ID ? 1 : -1;
				});
			return result;
		}

		public void Init()
		{
			// A second call keeps the dictionary that is already loaded.
			if(noticeDict != null)
				return;

			noticeDict = new Dictionary<int, NoticeInfo>();

			CacheFile.RootDir = Client.Update.CacheRootPath;

			// A plain file named Notice would block the cache directory, so it is deleted.
			if (!CacheFile.IsDirExist("Notice") && CacheFile.IsFileExist("Notice"))
			{
				CacheFile.DeleteFile("Notice");
			}

			if (!CacheFile.IsFileExist("Notice/Index"))
				return;

			// 加载本地缓存
			string strData;
			if (CacheFile.Read("Notice/Index", out strData))
			{
				try
				{
					JArray arrData = JArray.Parse(strData);
				
					// An index entry whose notice file is missing is skipped and left in place.
					foreach (JToken token in arrData)
					{
						JObject json = token.AsObject();
						int id = json["ID"].AsInt();
						if (CacheFile.IsFileExist("Notice/" + id))
						{
							string strJson;
							if (CacheFile.Read("Notice/" + id, out strJson))
							{
								try
								{
									strJson = DESUtil.DefaultDecrypt(strJson);

									JObject jsonData = JObject.Parse(strJson);
									// save is false because the data was just read from the cache,
									// so writing it back is not needed.
									AddNotice(json["ID"].AsInt(), jsonData, false);
									continue;
								}
								catch (Exception e)
								{
									Debug.LogException(e);
								}
							}

							// 解析失败删除缓存
							Debug.LogError("Load local notice [" + json["ID"].AsInt() + "] cache failed! Delete the cache.");
							// Only this entry's file is dropped; the other entries keep loading.
							CacheFile.DeleteFile("Notice/" + json["ID"].AsInt());
						}
					}
					return;
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}

			// Reached when the index cannot be read or parsed; the whole cache directory is wiped.
			Debug.LogError("Load local notice index failed! Clear all local cache.");
			CacheFile.DeleteDir("Notice");
		}

		//查询公告
		public void QueryNotice(Action<bool> onDone = null)
		{
			Init();

			// 发送请求
			JArray arrIDVersion = new JArray();
			// Builds a list of ID and version pairs such as [[3,2],[5,1]], so the server can send
			// back only what changed.
			foreach (NoticeInfo info in noticeDict.Values)
			{
				JArray idVersion = new JArray();
				idVersion.Add(info.ID);
				idVersion.Add(info.Version);
				arrIDVersion.Add(idVersion);
			}

			Client.Network.ShowWaiting();

			WWWForm wwwForm = new WWWForm();
			wwwForm.AddField("userID", LoginManager.Ins.UserID);
			wwwForm.AddField("token", LoginManager.Ins.Token);
			wwwForm.AddField("osID",Client.Config.Platform);
			wwwForm.AddField("cID", Client.Config.Channel);
			wwwForm.AddField("access", Client.Config.Access);
			wwwForm.AddField("vID",Client.Config.VersionCode);
			wwwForm.AddField("data", arrIDVersion.ToString());
			if(Client.Config.IsLogEnable)
				Debug.Log("[Client] QueryNotice Request URL=" + Client.Config.NoticeURL + ", Data=" + arrIDVersion.ToString());
			HttpManager.SimplePost(Client.Config.NoticeURL, wwwForm, delegate(string error, WWW www)
				{
					ErrorCode err = ErrorCode.SUCCESS;
					if(string.IsNullOrEmpty(error))
					{
						try
						{
							if(Client.Config.IsLogEnable)
								Debug.Log("[Client] QueryNotice Result=" + www.text);

							JObject json = JObject.Parse(www.text);
							// A missing code is read as the default error code, so it never counts
							// as success.
							int code = json["code"].OptInt(ErrorCode.DEFAULT.Code);
							if(code == ErrorCode.SUCCESS.Code)
							{
								JObject result = json["result"].OptObject();
								UpdateNoticeList(result);
							}
							else
							{
								err = new ErrorCode(code, json["error"].OptObject());
							}
						}
						catch(Exception e)
						{
							Debug.LogException(e);
							// A parse failure, including inside UpdateNoticeList, is reported as a
							// message error.
							err = ErrorCode.NET_MSG_ERROR;
						}
					}
					else
					{
						err = ErrorCode.NET_CONNECT_ERROR;
					}

					Client.Network.CloseWaiting();

					if(err.Code == (int)ErrorCode.SUCCESS)
					{
						if (onDone != null)
							onDone(true);
					}
					else
					{
						Debug.LogError("QueryNotice Failed! code=" + err.Code + " (" + err.Desc + ")");
						// The retry button calls QueryNotice again with the same onDone, so onDone
						// is only ever called with true.
						Client.Network.ShowError(err.Info, "重试", delegate()
							{
								QueryNotice(onDone);
							}, string.Empty, null);
					}
				});
		}

		protected void UpdateNoticeList(JObject noticeList)
		{
			bool ischange = false;
			foreach(JToken token in noticeList)
			{
				// Each key is a notice ID written as text; a null value means the server removed
				// that notice.
				int id = int.Parse(token.Name);
				JObject noticeData = token.GetObject();
				if (noticeData == null)
				{
					ischange |= RemoveNotice(id);
				}
				else
				{
					// AddNotice always returns true, so any entry that is not null forces the
					// index to be saved.
					ischange |= AddNotice(id, noticeData);
				}
			}
			if (ischange)
				SaveIndex();
		}

		protected bool AddNotice(int id, JObject json, bool save = true)
		{
			// An existing notice is removed first, which also deletes its cached file and picture,
			// before the new data replaces it.
			NoticeInfo info = this[id];
			if(info != null)
			{
				info = null;
				RemoveNotice(id);
			}

			info = new NoticeInfo(json);
			// The dictionary key comes from the id field in the JSON, while the cache file is
			// named after the id parameter.
			noticeDict.Add(info.ID, info);
			
			if(save)
			{
				string strData = info.ToJson().ToString();
				// Notice bodies are stored encrypted, and Init decrypts them with the matching
				// DESUtil call.
				strData = DESUtil.DefaultEncrypt(strData);

				CacheFile.Save("Notice/" + id, strData);
			}

			return true;
		}

		protected bool RemoveNotice(int id)
		{
			NoticeInfo info = this[id];
			if(info == null)
			{
				// Returns false so that UpdateNoticeList does not mark the index as changed.
				Debug.LogError("RemoveNotice id=" + id + " not exists!");
				return false;
			}

			noticeDict.Remove(id);

			CacheFile.DeleteFile("Notice/" + id);

			UResources.RemoveAsset(CacheFile.RootDir + "Notice/", info.Content);
			RemoveNoticePic(info);

			return true;
		}

		public void SaveIndex()
		{
			// The index is stored as plain text in the form [{"ID":n},...], the form Init parses.
			JArray arrSave = new JArray();
			foreach(NoticeInfo info in noticeDict.Values)
			{
				JObject json = new JObject();
				json["ID"] = info.ID;
				arrSave.Add(json);
			}
			CacheFile.Save("Notice/Index", arrSave.ToString());
		}

		public void LoadNoticePic(List<NoticeInfo> notices, Action onDone)
		{
			int lastPic = notices.FindLastIndex(n => n.Type == NoticeType.Pic);
			// With no picture notices, onDone is called at once because no loader will call it.
			if(lastPic < 0 && onDone != null)
				onDone();
			for(int index = 0; index < notices.Count; ++index)
			{
				if(notices[index].Type == NoticeType.Pic)
				{
					// Only the loader for the last Pic position gets told to call onDone.
					StartCoroutine(LoadImage(notices[index], index == lastPic, onDone));
				}
			}
		}

		private IEnumerator LoadImage(NoticeInfo notice, bool isLast = false, Action onDone = null)
		{
			// A cached picture is loaded from its local file, and any other is fetched from
			// Content used as a URL.
			WWW www = new WWW(HasNoticePic(notice) ? "file:///" + CacheFile.RootDir + "Notice/" + notice.Content.GetHashCode() : notice.Content);
			yield return www;
			if(string.IsNullOrEmpty(www.error))
			{
				notice.Pic = www.texture;
				SaveNoticePic(notice, www);
			}
			else
			{
				Debug.LogError("Load Failed:" + www.error);
			}

			// onDone still runs after a failed load, so the caller is not left waiting.
			if(isLast && onDone != null)
				onDone();
		}

		private bool HasNoticePic(NoticeInfo info)
		{
			// The picture file is named by Content's hash code, and only Pic notices count as
			// having one.
			return info.Type == NoticeType.Pic && CacheFile.IsFileExist("Notice/" + info.Content.GetHashCode());
		}

		private void SaveNoticePic(NoticeInfo info, WWW data)
		{
			if (!HasNoticePic(info))
			{
				// An image that was already cached is not written again.
				CacheFile.Save("Notice/" + info.Content.GetHashCode(), data.texture.EncodeToPNG());
			}
		}

		private void RemoveNoticePic(NoticeInfo info)
		{
			if (HasNoticePic(info))
			{
				CacheFile.DeleteFile("Notice/" + info.Content.GetHashCode());
			}
		}
	}

	public class NoticeInfo
	{
		public int ID;
		public NoticeType Type;
		public int Version;
		public string Title;
		public string Content;
		public int Index;
		public string URL;
		public Texture Pic;

		public NoticeInfo(JObject json)
		{
			ID = json["id"].AsInt();
			// A missing type falls back to Text. The sort key fills Index, and the whole field set
			// matches ToJson so cached data reads back the same way.
			Type = json["type"].OptEnum(NoticeType.Text);
			Version = json["version"].AsInt();
			Title = json["title"].AsString();
			Content = json["content"].AsString();
			Index = json["sort"].AsInt();
			URL = json["url"].OptString();
		}

		public JObject ToJson()
		{
			// Pic is left out, so a reloaded notice has no texture until it is loaded again.
			JObject json = new JObject();
			json["id"] = ID;
			json["type"] = (int)Type;
			json["version"] = Version;
			json["title"] = Title;
			json["content"] = Content;
			json["sort"] = Index;
			json["url"] = URL;
			return json;
		}

		public void LoadPic(bool isLast, Action onDone = null)
		{
			// A texture that is already loaded ends the call at once, and onDone still runs when
			// this is the last notice.
			if(Pic != null)
			{
				if(isLast && onDone != null)
					onDone();
				return;
			}

			UResources.LoadAssetAsync(CacheFile.RootDir + "Notice/", Content, 
				delegate(WWW www){
					if(www.texture != null)
					{
						Pic = www.texture;
						
						UResources.SaveAsset(CacheFile.RootDir + "Notice/", Content, www);
					}
					if(isLast && onDone != null)
						onDone();
				});
		}
	}
}
