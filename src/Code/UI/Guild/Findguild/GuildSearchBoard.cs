/*
 * Searches guilds by the text typed into the input label and lists the results. SearchGuild
 * rejects empty text with a tip and otherwise passes the text to Client.Guild.FindGuild.
 * FindCallback then fills the list through SetItemListInfo or shows the message for the failing
 * state, and OnDisable empties the list so a reopened board starts blank.
 */
using GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
	public class GuildSearchBoard : MonoBehaviour
	{
		public AdvenceListContent scrollContent;

		public UIWidget widInput;

		public UILabel labInput;

		public UILabel labInit;

		private void OnDisable()
		{
			this.scrollContent.ClearData();
		}

		public void SearchGuild()
		{
			if (this.labInput.text == string.Empty)
			{
				DialogRootController.instance.ShowTipDialog("请输入搜索条件");
			}
			else
			{
				Client.Guild.FindGuild(this.labInput.text, new Action<GuildOperationState, List<GuildInfo>>(this.FindCallback));
			}
		}

		public void SetItemListInfo(List<GuildInfo> _list)
		{
			List<object> list = new List<object>();
			for (int i = 0; i < _list.Count; i++)
			{
				list.Add(_list[i]);
			}
			this.scrollContent.setData(list);
		}

		private void FindCallback(GuildOperationState _state, List<GuildInfo> _list)
		{
			if (_state == GuildOperationState.OK)
			{
				if (_list != null)
				{
					this.SetItemListInfo(_list);
				}
				// An empty but non-null result has already replaced the list contents above, so
				// old results vanish before the not-found tip appears.
				if (_list == null || _list.Count == 0)
				{
					DialogRootController.instance.ShowTipDialog("未找到指定公会");
				}
			}
			else
			{
				GuildCallBackMsg.ShowCallBack(_state);
			}
		}
	}
}
