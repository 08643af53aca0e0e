/*
 * Holds the player's invite state and the invite reward table. GetState fetches the player's own
 * code and whether they were invited, caching both in fields; UseInviteCode depends on that cached
 * state, so GetState has to succeed first. RewardList is loaded from the local database in
 * InitData and filtered by type in GetRewardList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Data.Sqlite;
using XPlugin.Data;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using XPlugin.Security;

namespace GameClient
{
    public class ModInvite : ClientModule
    {
        public enum InviteType
        {
            Invite = 1,//邀请
            BeInvited = 2,//被邀请
        }

        public class InviteReward
        {
            public InviteType Type;
            public ItemInfo Reward;

            public InviteReward(SqliteDataReader reader)
            {
                Type = (InviteType) reader.GetValue("Type");
                Reward = new ItemInfo((int) reader.GetValue("ItemID"), (int) reader.GetValue("Amount"));
            }
        }

        /// <summary>
        /// Per-login state, cleared by ResetInfo, unlike RewardList, which ResetData clears.
        /// </summary>
        [NonSerialized]
        public string MyInviteCode;
        [NonSerialized]
        public bool IsInvited;
        public List<InviteReward> RewardList;

        public ModInvite()
        {
            RewardList = new List<InviteReward>();
        }

        public void GetState(Action<bool> onDone = null)
        {
            // A non-null code means the state was already fetched, so the callback gets true
            // without a new request.
            if (MyInviteCode != null)
            {
                if (onDone != null)
                    onDone(true);

                return;
            }

            var pack = new PackItem
            {
                M = "Invite",
                A = "GetState"
            };
            pack.OnDone = onDone;
            // The cached fields change only on success; onDone is assigned to the pack separately
            // from this callback.
            pack.CallBack = (PackItem pack1) =>
            {
                if (pack1.Success)
                {
                    MyInviteCode = pack1.Msg[0].GetString();
                    IsInvited = pack1.Msg[1].OptBool(false);
                }
            };
            WsClient.Ins.AddPack(pack);
        }

        public void UseInviteCode(string code, Action<bool> onDone = null)
        {
            // Refused locally when the state has not been fetched or the player is already
            // invited.
            if (MyInviteCode == null || IsInvited)
            {
                if (onDone != null)
                    onDone(false);

                return;
            }

            var pack = new PackItem
            {
                M = "Invite",
                A = "UseInviteCode",
                P = new JArray { code }
            };
            pack.OnDone = onDone;
            pack.CallBack = (pack1) =>
            {
                if (pack1.Success)
                {
                    // On success the mailbox is asked to check for new mail.
                    Client.Mailbox.CheckNewMail(null);
                }
            };

            WsClient.Ins.AddPack(pack);
        }

        /// <summary>
        /// Returns a new list of the reward items whose type matches; an unmatched type gives an
        /// empty list.
        /// </summary>
        public List<ItemInfo> GetRewardList(InviteType type)
        {
            return RewardList.Where(item => item.Type == type).Select(item => (item.Reward)).ToList();
        }

        #region override

        public override void InitData(DbAccess db)
        {
            // Every row of the InviteReward table is appended; nothing is cleared here, so
            // ResetData is what empties the list.
            var reader = db.ReadFullTable("InviteReward");
            while (reader.Read())
            {
                RewardList.Add(new InviteReward(reader));
            }
        }

        public override void ResetData()
        {
            RewardList.Clear();
        }

        public override void ResetInfo()
        {
            MyInviteCode = null;
            IsInvited = false;
        }

        #endregion
    }
}
