/*
 * Opens the guild settings dialog only if ModGuild.CheckOperationState returns OK for checks
 * passed as failure states, each followed by its argument array: the player's guild twice, then
 * the guild plus GuildDuty.Elder. Otherwise it shows the returned state's message.
 */
using GameClient;

namespace UI
{
	public class GuildOptionButton : UnityEngine.MonoBehaviour
	{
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
				DialogRootController.instance.ShowDialog(DialogType.GuildSetting, false);
			}
			else
			{
				GuildCallBackMsg.ShowCallBack(guildOperationState);
			}
		}
	}
}
