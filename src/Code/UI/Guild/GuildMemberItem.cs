/*
 * List cell showing one guild member's icon and duty, with a duty badge whose sprite and label
 * outline colour set the master apart from every other duty. OnSetItemData rebuilds the display
 * when it is handed a different player and otherwise only refreshes it. A click opens the player
 * info dialog for that player.
 */
using GameClient;
using UnityEngine;

namespace UI
{
	public class GuildMemberItem : BaseListItem
	{
		public CommonPlayerIcon icon;

		public UISprite sprDuty;

		public UILabel labDuty;

		public Color normalColor;

		public Color specialColor;

		/// <summary>
		/// Index 1 is used only for the master; index 0 is used for all other duties.
		/// </summary>
		private string[] sprName = new string[]
		{
			"Frame_BG_Tag_0",
			"Frame_BG_Tag_1"
		};

		private GuildPlayer data;

		public override void OnSetItemData(int index, object obj)
		{
			base.OnSetItemData(index, obj);
			if (this.data != (GuildPlayer)obj)
			{
				this.data = (GuildPlayer)obj;
				this.SetItemData();
			}
			else
			{
				this.RefreshData();
			}
		}

		public override void OnStopedList()
		{
			base.OnStopedList();
		}

		public override void RefreshData()
		{
			base.RefreshData();
			this.SetItemData();
		}

		private void SetItemData()
		{
			CommonIcon avatar = data.Avatar;
			icon.SetData(data);
			labDuty.text = GuildCallBackMsg.GetGuildDutyName(data.Duty, true);
			if (data.Duty == GuildDuty.Master)
			{
				this.sprDuty.spriteName = this.sprName[1];
				this.labDuty.effectColor = this.specialColor;
			}
			else
			{
				this.sprDuty.spriteName = this.sprName[0];
				this.labDuty.effectColor = this.normalColor;
			}
		}

		private void OnClick()
		{
			UIInfo.ShowChatPlayerInfoDialog(this.data);
		}
	}
}
