using System;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 游戏服务器请求包：M.A(P)，回复后调用 CallBack，再调用 OnDone(Success)
    /// </summary>
    public class PackItem
    {
        public static PackItem NowInvokingPack;     // 正在执行回调的包

        public string M;                            // 模块
        public string A;                            // 动作
        public JArray P;                            // 参数
        public Action<PackItem> CallBack;           // 回复回调
        public Action<bool> OnDone;                 // 完成回调
        public bool NotShowWaiting;                 // 不显示等待
        public bool NotAutoSend;                    // 等待 AddAllWait 后发送
        public int SendTimes;                       // 发送次数

        public bool Success;                        // 是否成功
        public JArray Msg;                          // 回复内容；失败时为 [错误信息]

        // 失败时的错误信息
        public string ErrorMsg
        {
            get { return Success || Msg == null ? string.Empty : Msg[0].AsString(); }
        }

        internal int ID;                            // 本次发送的包号
        internal bool Sent;                         // 已发出，等待回复
        internal bool IsBatch;                      // AddBatchCallback 的批次标记
    }
}
