/*
 * Represents one guild member on the client and carries out promotion, demotion, master transfer
 * and kicking for that member. Each action first runs a Can... check through
 * ModGuild.CheckOperationState, passing pairs of a failure state and its arguments. Any result
 * other than Success goes straight to the optional callback without contacting the server.
 * Otherwise a PackItem is queued on WsClient.Ins. Only when the reply reports success is local
 * state updated: this member's Duty, the caller's own duty, or the guild's member list. After that
 * the callback receives Success or Fail.
 */
using XPlugin.Data.Json;
using System;
using XPlugin.Security;

namespace GameClient
{
    public class GuildPlayer : PlayerInfo
    {
        public long LoginTime;
        public GuildDuty Duty;

        public GuildPlayer() { }

        /// <summary>
        /// Elapsed time since the last login, in NowTimeStamp's units. For example, NowTimeStamp
        /// 1000 and LoginTime 400 give 600.
        /// </summary>
        public long LoginTimeBefore { get { return Client.System.NowTimeStamp - LoginTime; } }

        /// <summary>
        /// Gives the next duty up. Member goes to Elder, and Elder and TempMaster both go to
        /// Master. Master and any unlisted duty give None.
        /// </summary>
        public GuildDuty HigherDuty
        {
            get
            {
                switch(this.Duty)
                {
                    case GuildDuty.Master: return GuildDuty.None;
                    case GuildDuty.TempMaster: return GuildDuty.Master;
                    case GuildDuty.Elder: return GuildDuty.Master;
                    case GuildDuty.Member: return GuildDuty.Elder;
                    default: return GuildDuty.None;
                }
            }
        }

        /// <summary>
        /// Gives the next duty down. Master and TempMaster both drop to Elder, and Elder drops to
        /// Member. Member and any unlisted duty give None.
        /// </summary>
        public GuildDuty LowerDuty
        {
            get
            {
                switch (this.Duty)
                {
                    case GuildDuty.Master: return GuildDuty.Elder;
                    case GuildDuty.TempMaster: return GuildDuty.Elder;
                    case GuildDuty.Elder: return GuildDuty.Member;
                    case GuildDuty.Member: return GuildDuty.None;
                    default: return GuildDuty.None;
                }
            }
        }

        /// <summary>
        /// The pairs are passed in order. Duty + 1 is the enum value just after this member's
        /// current duty, and higherDuty + 1 is the value just after the duty being granted, so both
        /// the member's rank and the target rank are checked.
        /// </summary>
        public GuildOperationState CanSetHigherDuty()
        {
            GuildDuty higherDuty = this.HigherDuty;
            return ModGuild.CheckOperationState(
                    GuildOperationState.ThisIsMe, new object[] { this },
                    GuildOperationState.NotGuildMember, new object[] { this },
                    GuildOperationState.NotMyGuild, new object[] { this.Guild },
                    GuildOperationState.NeedGuildInfo, new object[] { this.Guild },
                    GuildOperationState.NoHigherDuty, new object[] { higherDuty },
                    GuildOperationState.RequireHigherDuty, new object[] { this.Guild, this.Duty + 1 },
                    GuildOperationState.RequireHigherDuty, new object[] { this.Guild, higherDuty + 1 });
        }

        /// <summary>
        /// Mirrors CanSetHigherDuty, but tests NoLowerDuty on the target. Its last check uses
        /// lowerDuty + 1, the enum value just after the duty the member would drop to.
        /// </summary>
        public GuildOperationState CanSetLowerDuty()
        {
            GuildDuty lowerDuty = this.LowerDuty;
            return ModGuild.CheckOperationState(
                    GuildOperationState.ThisIsMe, new object[] { this },
                    GuildOperationState.NotGuildMember, new object[] { this },
                    GuildOperationState.NotMyGuild, new object[] { this.Guild },
                    GuildOperationState.NeedGuildInfo, new object[] { this.Guild },
                    GuildOperationState.NoLowerDuty, new object[] { lowerDuty },
                    GuildOperationState.RequireHigherDuty, new object[] { this.Guild, this.Duty + 1 },
                    GuildOperationState.RequireHigherDuty, new object[] { this.Guild, lowerDuty + 1 });
        }

        /// <summary>
        /// On a failed check the failing state goes to onDone and nothing is sent. HigherDuty is
        /// read again from the current Duty when the request is built.
        /// </summary>
        public void SetHigherDuty(Action<GuildOperationState> onDone = null)
        {
            GuildOperationState state = this.CanSetHigherDuty();
            if (state != GuildOperationState.Success)
            {
                if (onDone != null)
                    onDone(state);
                return;
            }
            this.ChangeDuty(HigherDuty, onDone);
        }

        /// <summary>
        /// Same flow as SetHigherDuty, using CanSetLowerDuty and LowerDuty.
        /// </summary>
        public void SetLowerDuty(Action<GuildOperationState> onDone = null)
        {
            GuildOperationState state = this.CanSetLowerDuty();
            if (state != GuildOperationState.Success)
            {
                if (onDone != null)
                    onDone(state);
                return;
            }
            this.ChangeDuty(LowerDuty, onDone);
        }

        /// <summary>
        /// Sends PlayerID and the duty as an int. Duty is changed only inside the callback and only
        /// on success, so a failed request leaves it untouched.
        /// </summary>
        protected void ChangeDuty(GuildDuty duty, Action<GuildOperationState> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Guild",
                A = "ChangeDuty",
                P = new JArray()
                {
                    PlayerID,
                    (int)duty
                },
                CallBack = (pack) =>
                {
                    if (pack.Success)
                        this.Duty = duty;
                    if (onDone != null)
                        onDone(pack.Success ? GuildOperationState.Success : GuildOperationState.Fail);
                }
            }, false);
        }

        /// <summary>
        /// Unlike the duty checks, the last requirement is Master itself rather than a rank
        /// relative to the target's duty.
        /// </summary>
        public GuildOperationState CanSetAsMaster()
        {
            return ModGuild.CheckOperationState(
                    GuildOperationState.ThisIsMe, new object[] { this },
                    GuildOperationState.NotGuildMember, new object[] { this },
                    GuildOperationState.NotMyGuild, new object[] { this.Guild },
                    GuildOperationState.NeedGuildInfo, new object[] { this.Guild },
                    GuildOperationState.RequireHigherDuty, new object[] { this.Guild, this.Duty + 1 },
                    GuildOperationState.RequireHigherDuty, new object[] { this.Guild, GuildDuty.Master });
        }

        public void SetAsMaster(Action<GuildOperationState> onDone = null)
        {
            GuildOperationState state = this.CanSetAsMaster();
            if (state != GuildOperationState.Success)
            {
                if (onDone != null)
                    onDone(state);
                return;
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Guild",
                A = "ChangeMaster",
                P = new JArray()
                {
                    PlayerID
                },
                CallBack = (pack) =>
                {
                    // On success the local player (Client.Me) becomes Elder and this member
                    // becomes Master, so the two swap roles locally.
                    if (pack.Success)
                    {
                        Client.Me.Guild.MyDuty = GuildDuty.Elder;
                        this.Duty = GuildDuty.Master;
                    }
                    if (onDone != null)
                        onDone(pack.Success ? GuildOperationState.Success : GuildOperationState.Fail);
                }
            }, false);
        }

        public GuildOperationState CanKickout()
        {
            // Only this member's own rank enters the duty check, through Duty + 1. No target duty
            // is involved.
            return ModGuild.CheckOperationState(
                    GuildOperationState.ThisIsMe, new object[] { this },
                    GuildOperationState.NotGuildMember, new object[] { this },
                    GuildOperationState.NotMyGuild, new object[] { this.Guild },
                    GuildOperationState.NeedGuildInfo, new object[] { this.Guild },
                    GuildOperationState.RequireHigherDuty, new object[] { this.Guild, this.Duty + 1 });
        }

        public void Kickout(Action<GuildOperationState> onDone = null)
        {
            GuildOperationState state = this.CanKickout();
            if (state != GuildOperationState.Success)
            {
                if (onDone != null)
                    onDone(state);
                return;
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Guild",
                A = "KickoutMember",
                P = new JArray()
                {
                    PlayerID
                },
                CallBack = (pack) =>
                {
                    // The member is removed from this.Guild by PlayerID only after the server
                    // confirms.
                    if (pack.Success)
                        this.Guild.RemoveMember(this.PlayerID);
                    if (onDone != null)
                        onDone(pack.Success ? GuildOperationState.Success : GuildOperationState.Fail);
                }
            }, false);
        }

        /// <summary>
        /// Runs the base initialisation first, then reads Duty and LoginTime from the same JSON
        /// object.
        /// </summary>
        public override void InitInfo(JObject json)
        {
            base.InitInfo(json);
            this.Duty = json["Duty"].AsEnum<GuildDuty>();
            this.LoginTime = json["LoginTime"].AsLong();
        }
    }
}
