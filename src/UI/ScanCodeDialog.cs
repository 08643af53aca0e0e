/*
 * Shows the scan-code activity: its detail text, a QR code of the download URL fetched from the
 * client, and a row of reward icons for the activity's first non-null task. Reward icons are
 * pooled in listReward and reused across openings. OnBack rebuilds the row after navigation,
 * except when coming back from an item tip. GetReward claims the task and passes the items to the
 * GetItem dialog through UIInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;

public class ScanCodeDialog : MonoBehaviour {

	public Transform posReward;
	private List<CommonItemIcon> listReward = new List<CommonItemIcon>();
	public float gapWidth = 10f;
	private GameClient.TaskInfo info;
	public UITexture UITexture; // 這個是你要填入的顯示用2D貼圖
	public Color darkColor=Color.black; // QRCode深色部分的顏色
	public Color lightColor=Color.white; // QRCode淺色部分的顏色
	public GameObject getReward;
	public GameObject codeShow;
	public UILabel tipText;

	/// <summary>
	/// The last URL encoded; the QR code is rebuilt only when a different URL arrives.
	/// </summary>
	string orignUrl = string.Empty;

	#region In Out Function

	void OnEnable()
	{
		// Subscribed only while enabled, so a hidden dialog does not rebuild its rewards.
		MainNGUIController.Instance.OnBack += OnBack;
		SetData();
	}

	void OnDisable()
	{
		MainNGUIController.Instance.OnBack -= OnBack;	
	}

	void OnBack(MainNGUIType last, MainNGUIType now)
	{
		if (last.dialog != DialogType.ItemInfoTip)
        {
            RefreshData();
        }   
	}
    
	void SetData()
	{
		GameClient.ActivityInfo scanCodeInfo = GameClient.Client.Activity.GetActivityByType(GameClient.ActivityType.ScanCode);
		if(scanCodeInfo == null)
		{
			return;
		}
		tipText.text = scanCodeInfo.Detail;
		foreach (GameClient.TaskInfo t in scanCodeInfo.TaskList.Values)
		{
			if (t != null)
			{
				info = t;
				break;
			}
		}
		GameClient.Client.Activity.GetDownLoadURL(scanCodeInfo.ID, (ret, url)=>{
			// codeShow is shown only when the request succeeded, and only then is a new texture
			// encoded.
			if(orignUrl == string.Empty || orignUrl != url )
			{
			codeShow.SetActive(ret);
			orignUrl = url;
			if(ret)
			{
				Texture2D model = QRGenerator.EncodeString(url,darkColor,lightColor);
    			UITexture.mainTexture = model;
			}
			}
		});

		// Runs right after the URL request, not in its callback, so the rewards come from the task
		// found above.
		SetItemData(info);
	}
	#endregion
	
	public void GetReward()
	{
		if(info == null)
			return;
		if(info.State == GameClient.TaskState.Rewarded)
		{
			DialogRootController.instance.ShowTipDialog("任务已领取");
			return;
		}
        
        if(!info.CanGetReward)
        {
            info.State = GameClient.TaskState.Completed;
        }
        
		// On success, the title and items are stored in UIInfo before the GetItem dialog opens,
		// and any open task lists are refreshed; on failure, a not-completed tip is shown.
		info.GetReward((ret, itemsList) =>
		                {
		                	if (ret) 
		                	{
								//打开获得物品面板
								UIInfo.GetItemDialogTitle = "完成任务：" + info.Data.Name;
								UIInfo.ShowRewardItemInfoList = itemsList;
		                		DialogRootController.instance.ShowDialog(DialogType.GetItem, false);

			                    if(TaskDialog.instance != null)
			                        TaskDialog.instance.UpdateTaskInfo();
			                    if (DailyTaskDialog.instance != null)
			                        DailyTaskDialog.instance.UpdateTaskInfo();
		                    }
						    else
							{
                                DialogRootController.instance.ShowTipDialog("任务尚未完成");
						    }
		                });
	}
	
	/// <summary>
	/// Lays out one icon per reward from left to right, loading new icon objects under posReward
	/// only when the pool is shorter than the reward list.
	/// </summary>
	public void SetItemData(GameClient.TaskInfo _info)
	{
		if(_info == null)
			return;
		info = _info;
		CommonItemIcon itemIcon = null;
		var rewards = info.Data.RewardList;
	
		if (rewards.Count > 0) {
			for (int i = 0; i < rewards.Count; i++) {
				if (rewards [i] == null)
					continue;
				if (listReward.Count <= i) {
					while (listReward.Count <= i) {
						var itemObj = MainNGUIController.Instance.LoadMenuAsGameObject (posReward, "AnnounceIconItem", ListItemName.None);
						itemIcon = itemObj.GetComponent<CommonItemIcon> ();
						itemObj.name = info.Data.ID.ToString ();
						listReward.Add (itemIcon);
						// Objects created to fill indices below i stay hidden until their own
						// index activates them.
						if (listReward.Count <= i)
							itemObj.SetActive (false);
					}
					
				} else if (i == (rewards.Count - 1)) {
					// On the last reward, pooled icons beyond the reward count are hidden; this
					// runs only when the pool was already long enough.
					for (int j = rewards.Count; j < listReward.Count; j++) {
						listReward [j].gameObject.SetActive (false);
						
					}
				}
				itemIcon = listReward [i];
				if (!itemIcon.gameObject.activeSelf)
					itemIcon.gameObject.SetActive (true);
				
				itemIcon.IsShowName = false;
				itemIcon.SetItemIconData (rewards [i].Data, (int)rewards [i].Amount, string.Empty);
				// E.g. icon width 80 and gap 10 place index 2 at x = 180.
				itemIcon.transform.SetLocalPositionX ( i * (listReward [i].sprIcon.width + gapWidth));
			}
		}
	}

	public void RefreshData()
	{
		SetItemData(info);	
	}
	
}
