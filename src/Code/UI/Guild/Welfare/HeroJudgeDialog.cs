/*
 * Shows comments on the hero held in UIInfo.ShowHeroInfo and lets the player post one. Show stores
 * the hot and new comment lists in static fields and then opens the dialog. OnEnable builds one
 * list from them, hot comments first, with a split line before the new ones. A successful post
 * through BtnJudge clears the input and calls RefreshData, whose callback replaces both lists and
 * rebuilds the view.
 */
using GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
	public class HeroJudgeDialog : MonoBehaviour
	{
		public AdvenceListContent listContent;

		public UIInput inputJudge;

		public UISprite sprHeroIcon;

		public UILabel labHeroName;

		public GameObject goEmpty;

		/// <summary>
		/// Static so that Show can set them before any dialog instance is enabled; nothing here
		/// clears them when the dialog closes.
		/// </summary>
		protected static List<GameClient.HeroJudgeItem> hotJudgeList;

		protected static List<GameClient.HeroJudgeItem> newJudgeList;

		public static void Show(List<GameClient.HeroJudgeItem> hotJudgeList, List<GameClient.HeroJudgeItem> newJudgeList)
		{
			HeroJudgeDialog.hotJudgeList = hotJudgeList;
			HeroJudgeDialog.newJudgeList = newJudgeList;
			DialogRootController.instance.ShowDialog(DialogType.HeroJudge, false);
		}

		private void OnEnable()
		{
			this.SetDataOnEnable();
		}

		public void SetDataOnEnable()
		{
			this.sprHeroIcon.atlas = UIData.GetUIAtlas(UIInfo.ShowHeroInfo.Data.Icon.Content.AtlasName);
			this.sprHeroIcon.spriteName = UIInfo.ShowHeroInfo.Data.Icon.Content.SpriteName;
			this.labHeroName.text = UIInfo.ShowHeroInfo.Data.Name;
			List<object> list = new List<object>();
			if (HeroJudgeDialog.hotJudgeList != null)
			{
				for (int i = 0; i < HeroJudgeDialog.hotJudgeList.Count; i++)
				{
					list.Add(HeroJudgeDialog.hotJudgeList[i]);
				}
			}
			if (HeroJudgeDialog.newJudgeList != null)
			{
				for (int j = 0; j < HeroJudgeDialog.newJudgeList.Count; j++)
				{
					list.Add(HeroJudgeDialog.newJudgeList[j]);
				}
				// The split line shows whenever newJudgeList is non-null, even if it is empty.
				this.listContent.splitLines[0].isShow = true;
				// Offset is the bottom edge of row (hotCount − 1) minus half the split line
				// height. With cellHeight 100, split height 40 and 3 hot comments: −200 − 50 − 20
				// = −270. With no hot list the count is 0, giving 100 − 50 − 20 = 30.
				this.listContent.splitLines[0].pos.y = -(float)((((HeroJudgeDialog.hotJudgeList == null) ? 0 : HeroJudgeDialog.hotJudgeList.Count) - 1) * this.listContent.cellHeight) - this.listContent.cellHeight / 2f - this.listContent.splitLines[0].height / 2f;
				this.listContent.splitLines[0].data = "最新评价";
			}
			else
			{
				this.listContent.splitLines[0].isShow = false;
			}
			this.listContent.setData(list, true);
			// The empty marker appears only when both lists are missing or empty.
			this.goEmpty.SetActive(list.Count == 0);
		}

		public void RefreshData()
		{
			Client.Judge.GetJudge(UIInfo.ShowHeroInfo.Data.ID, new Action<bool, List<GameClient.HeroJudgeItem>, List<GameClient.HeroJudgeItem>>(this.RefreshCallBack));
		}

		public void BtnJudge()
		{
			// Lock and daily-limit checks come before the input check, so their tips take priority
			// over the empty-comment tip.
			HeroJudgeState judgeState = Client.Judge.GetJudgeState(UIInfo.ShowHeroInfo.Data.ID);
			if (judgeState == HeroJudgeState.NotHave)
			{
				DialogRootController.instance.ShowTipDialog("请先解锁此英雄");
			}
			else if (judgeState == HeroJudgeState.OverLimitTimes)
			{
				DialogRootController.instance.ShowTipDialog("当日对此英雄评论次数已用完");
			}
			else if (string.IsNullOrEmpty(this.inputJudge.value))
			{
				DialogRootController.instance.ShowTipDialog("发送评论不能为空");
			}
			else
			{
				Client.Judge.Judge(UIInfo.ShowHeroInfo.Data.ID, this.inputJudge.value, new Action<bool>(this.JudgeCallBack));
			}
		}

		private void RefreshCallBack(bool succesed, List<GameClient.HeroJudgeItem> hotJudgeList, List<GameClient.HeroJudgeItem> newJudgeList)
		{
			if (succesed)
			{
				HeroJudgeDialog.hotJudgeList = hotJudgeList;
				HeroJudgeDialog.newJudgeList = newJudgeList;
				// The list is cleared before rebuilding so setData starts from nothing, then
				// visible items are redrawn.
				this.listContent.ClearData();
				this.SetDataOnEnable();
				this.listContent.RefreshItemData();
			}
			else
			{
				DialogRootController.instance.ShowTipDialog("刷新失败");
			}
		}

		private void JudgeCallBack(bool succesed)
		{
			if (!succesed)
			{
				DialogRootController.instance.ShowTipDialog("评论失败请重新尝试");
			}
			else
			{
				this.inputJudge.value = string.Empty;
				this.RefreshData();
			}
		}
	}
}
