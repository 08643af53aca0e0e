/*
 * Represents one player's application to join a guild and lets the caller accept or refuse it.
 * Both actions first run the NotMyGuild, NeedGuildInfo, RequestIsDealt and RequireHigherDuty
 * (Elder) checks through ModGuild.CheckOperationState. If they pass, a request is queued on
 * WsClient.Ins. A successful reply marks the request dealt, removes it from
 * TargetGuild.RequsetList, and refreshes NewRequestMark from whether any requests remain.
 * Acceptance also builds a GuildPlayer from the reply and adds it to the guild.
 */
using XPlugin.Data.Json;
using System;
using XPlugin.Security;

namespace GameClient
{
    public class GuildRequestJoin : PlayerInfo
    {
        public GuildInfo TargetGuild;
        public long Time;
        public bool IsDealt;
        protected GuildDuty DealtDuty;

        public GuildRequestJoin() { }

        /// <summary>
        /// Both flags are false until IsDealt is set. After that, a DealtDuty of Member or any
        /// later enum value counts as accepted, and anything before Member counts as refused.
        /// </summary>
        public bool IsAccepted { get { return this.IsDealt && this.DealtDuty >= GuildDuty.Member; } }
        public bool IsRefuced { get { return this.IsDealt && this.DealtDuty < GuildDuty.Member; } }

        /// <summary>
        /// Elapsed time since the request. For example, NowTimeStamp 500 and Time 200 give 300.
        /// </summary>
        public long RequestTimeBefore { get { return Client.System.NowTimeStamp - Time; } }

        public void Accept(Action<GuildOperationState> onDone = null)
        {
            GuildOperationState state = ModGuild.CheckOperationState(
                GuildOperationState.NotMyGuild, new object[] { this.TargetGuild },
                GuildOperationState.NeedGuildInfo, new object[] { this.TargetGuild },
                GuildOperationState.RequestIsDealt, new object[] { this },
                GuildOperationState.RequireHigherDuty, new object[] { this.TargetGuild, GuildDuty.Elder });
            if (state != GuildOperationState.Success)
            {
                if (onDone != null)
                    onDone(state);
                return;
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Guild",
                A = "AcceptJoin",
                P = new JArray()
                {
                    PlayerID
                },
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        this.IsDealt = true;
                        this.DealtDuty = GuildDuty.Member;
                        GuildPlayer player = new GuildPlayer();
                        // The new member comes from the first element of the reply's Msg array and
                        // is linked to TargetGuild before it is added.
                        player.InitInfo(pack.Msg[0].AsObject());
                        player.Guild = this.TargetGuild;
                        this.TargetGuild.AddMember(player);
                        this.TargetGuild.RequsetList.Remove(this);
                        // The marker stays on only while other requests remain, so removing the
                        // last one turns it off.
                        Client.Guild.NewRequestMark.ChangeNotify(this.TargetGuild.RequsetList.Count > 0);
                    }
                    if (onDone != null)
                        onDone(pack.Success ? GuildOperationState.Success : GuildOperationState.Fail);
                }
            }, false);
        }

        public void Refuce(Action<GuildOperationState> onDone = null)
        {
            GuildOperationState state = ModGuild.CheckOperationState(
                GuildOperationState.NotMyGuild, new object[] { this.TargetGuild },
                GuildOperationState.NeedGuildInfo, new object[] { this.TargetGuild },
                GuildOperationState.RequestIsDealt, new object[] { this },
                GuildOperationState.RequireHigherDuty, new object[] { this.TargetGuild, GuildDuty.Elder });
            if (state != GuildOperationState.Success)
            {
                if (onDone != null)
                    onDone(state);
                return;
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Guild",
                A = "RefuceJoin",
                P = new JArray()
                {
                    PlayerID
                },
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        this.IsDealt = true;
                        // Refusing leaves DealtDuty unchanged, so IsAccepted and IsRefuced then
                        // depend on whatever value it already holds.
                        this.TargetGuild.RequsetList.Remove(this);
                        Client.Guild.NewRequestMark.ChangeNotify(this.TargetGuild.RequsetList.Count > 0);
                    }
                    if (onDone != null)
                        onDone(pack.Success ? GuildOperationState.Success : GuildOperationState.Fail);
                }
            }, false);
        }

        public override void InitInfo(JObject json)
        {
            base.InitInfo(json);
            // Only Time is read here beyond the base fields. TargetGuild, IsDealt and DealtDuty
            // are not taken from json.
            this.Time = json["Time"].AsLong();
        }
    }
}
