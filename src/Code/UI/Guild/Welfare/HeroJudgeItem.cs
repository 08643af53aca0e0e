/*
 * List cell for one hero comment: author, text, praise count, and a praise icon whose sprite shows
 * whether Client.Judge still allows praising it. BtnPraise sends the praise only when allowed and,
 * on success, adds one to the local count and redraws. When praise is not allowed, it only
 * redraws, which reads the allowed flag again.
 */
using GameClient;
using System;
using UnityEngine;

namespace UI
{
	public class HeroJudgeItem : BaseListItem
	{
		public GameClient.HeroJudgeItem JudgeData;

		public UILabel Nickname;

		public UILabel Judgement;

		public UILabel PraiseCount;

		public UISprite Praise;

		private bool CanBePraise;

		public override void OnSetItemData(int index, object obj)
		{
			base.OnSetItemData(index, obj);
			// A null entry hides the cell. JudgeData then becomes null and SetItemData returns
			// early, leaving the old labels on the hidden cell.
			if ((GameClient.HeroJudgeItem)obj == null)
			{
				if (base.gameObject.activeSelf)
				{
					base.gameObject.SetActive(false);
				}
			}
			else if (!base.gameObject.activeSelf)
			{
				base.gameObject.SetActive(true);
			}
			if (this.JudgeData != (GameClient.HeroJudgeItem)obj)
			{
				this.JudgeData = (GameClient.HeroJudgeItem)obj;
				this.SetItemData();
			}
		}

		private void SetItemData()
		{
			if (this.JudgeData == null)
			{
				return;
			}
			this.Nickname.text = this.JudgeData.Player.Nickname;
			this.PraiseCount.text = this.JudgeData.PraiseCount.ToString();
			this.Judgement.text = this.JudgeData.Judgement;
			// Cached for BtnPraise, so it reflects the state at the last redraw.
			this.CanBePraise = Client.Judge.CanBePraise(UIInfo.ShowHeroInfo.Data.ID, this.JudgeData.Player.PlayerID, this.JudgeData.Timestamp);
			if (this.CanBePraise)
			{
				this.Praise.spriteName = "Icon_UI_HeroJudge_Good";
			}
			else
			{
				this.Praise.spriteName = "Icon_UI_HeroJudge_Good_Has";
			}
		}

		public void BtnShowPlayerInfo()
		{
			if (this.JudgeData == null)
			{
				return;
			}
			if (this.JudgeData.Player != null)
			{
				PlayerSimpleInfoDialog.Show(this.JudgeData.Player);
			}
		}

		public override void RefreshData()
		{
			base.RefreshData();
			this.SetItemData();
		}

		public void BtnPraise()
		{
			if (this.CanBePraise)
			{
				this.JudgeData.PraiseJudge(UIInfo.ShowHeroInfo.Data.ID, new Action<bool>(this.PraiseJudgeCallBack));
			}
			else
			{
				this.RefreshData();
			}
		}

		private void PraiseJudgeCallBack(bool succesed)
		{
			if (succesed)
			{
				this.JudgeData.PraiseCount++;
				this.RefreshData();
			}
		}
	}
}
