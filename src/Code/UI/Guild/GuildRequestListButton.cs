/*
 * Opens the guild application record dialog after the same three ModGuild.CheckOperationState
 * checks as the options button, or shows the failing state's message. While enabled it listens to
 * the new-request mark and shows a red dot only when the mark is set and the checks pass.
 */
using GameClient;
using System;
using UnityEngine;

namespace UI
{
	public class GuildRequestListButton : MonoBehaviour
	{
		public GameObject redPoint;

		private void OnClick()
		{
			GuildOperationState guildOperationState = ModGuild.CheckOperationState(new object[]
			{
				GuildOperationState.NotMyGuild,
				new object[]
				{
					Client.Me.Guild
				},
				GuildOperationState.NeedGuildInfo,
				new object[]
				{
					Client.Me.Guild
				},
				GuildOperationState.RequireHigherDuty,
				new object[]
				{
					Client.Me.Guild,
					GuildDuty.Elder
				}
			});
			if (guildOperationState == GuildOperationState.OK)
			{
				DialogRootController.instance.ShowDialog(DialogType.GuildApplyRecord, false);
			}
			else
			{
				GuildCallBackMsg.ShowCallBack(guildOperationState);
			}
		}

		private void OnEnable()
		{
			Client.Guild.NewRequestMark.OnChange += new Action<bool>(this.SetRedPoint);
		}

		private void OnDisable()
		{
			Client.Guild.NewRequestMark.OnChange -= new Action<bool>(this.SetRedPoint);
		}

		/// <summary>
		/// The checks run again on every change of the mark, so a player who fails them never sees
		/// the dot, even when new requests exist.
		/// </summary>
		private void SetRedPoint(bool isShow)
		{
			GuildOperationState guildOperationState = ModGuild.CheckOperationState(new object[]
			{
				GuildOperationState.NotMyGuild,
				new object[]
				{
					Client.Me.Guild
				},
				GuildOperationState.NeedGuildInfo,
				new object[]
				{
					Client.Me.Guild
				},
				GuildOperationState.RequireHigherDuty,
				new object[]
				{
					Client.Me.Guild,
					GuildDuty.Elder
				}
			});
			this.redPoint.SetActive(isShow && guildOperationState == GuildOperationState.OK);
		}
	}
}
