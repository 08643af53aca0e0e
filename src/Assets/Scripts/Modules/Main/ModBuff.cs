/*
 * Holds the player's buff list, filled from the "Buff" array at init and replaced wholesale by the
 * server reply to UpdateBuff, which then raises Buff_Update. MeInfo calls UpdateBuff for the VIP
 * type when the function from GetVipBuffFunc is unlocked.
 */
using System.Collections.Generic;
using XPlugin.Data.Json;
using Game;

namespace GameClient
{
    /// <summary>
    /// 加成模块
    /// </summary>
    public class ModBuff : ClientModule
    {
        /// <summary>
        /// 我的Buff
        /// </summary>
        protected List<BuffInfo> myBuffs = new List<BuffInfo>();

        public SystemFunc GetVipBuffFunc()
        {
            // Looks up the VIP buff system function by key in the function manager.
            return Client.FuncMgr.GetFunc("Buff.VipBuff");
        }

        /// <summary>
        /// 获取我的Buff
        /// </summary>
        public List<BuffInfo> MyBuffs
        {
            get
            {
                return this.myBuffs;
            }
            set
            {
                this.myBuffs = value;
            }
        }

        /// <summary>
        /// 初始化模块信息
        /// </summary>
        public override void InitInfo(JObject json)
        {
            // A missing or null "Buff" array yields an empty list rather than null.
            this.myBuffs = GetBuffList(json["Buff"].GetArray());
        }

        /// <summary>
        /// 解析Buff列表
        /// </summary>
        public List<BuffInfo> GetBuffList(JArray json)
        {
            var result = new List<BuffInfo>();
            if (json != null)
            {
                foreach (var jt in json.AsArray())
                {
                    // Each element is parsed as an object into a BuffInfo, keeping server order.
                    BuffInfo buff = new BuffInfo(jt.AsObject());
                    result.Add(buff);
                }
            }
            return result;
        }

        /// <summary>
        /// 重置模块信息
        /// </summary>
        public override void ResetInfo()
        {
            // Clear empties the current list in place, while InitInfo and UpdateBuff replace it,
            // so a list taken earlier from MyBuffs keeps its old contents after those calls.
            this.myBuffs.Clear();
        }

        /// <summary>
        /// 更新Buff信息
        /// </summary>
        public void UpdateBuff(BuffType type, System.Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Buff",
                A = "UpdateBuff",
                P = new JArray() { (int)type },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // The first message element is read as the complete buff array, and the
                        // old list is replaced before the update event is sent.
                        myBuffs = GetBuffList(pack.Msg[0].AsArray());
                        Client.EventMgr.SendEvent(EventEnum.Buff_Update);
                    }
                }
            }, false);
        }
    }
}
