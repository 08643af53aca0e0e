/*
 * Pairs a numeric error code with a developer text, a player text and a handling type. A code is
 * built either from the fixed constants or from a server error object.
 */
using XPlugin.Data.Json;

namespace XPlugin.Common
{
    // 错误码：Code 数值，Desc 开发描述，Info 给玩家看的提示，Type 处理方式
    public class ErrorCode
    {
        public static readonly ErrorCode SUCCESS = new ErrorCode(0, "Success", "成功", ErrorCodeType.Success);
        public static readonly ErrorCode DEFAULT = new ErrorCode(-1, "Unknown error", "未知错误", ErrorCodeType.Tip);
        public static readonly ErrorCode NET_CONNECT_ERROR = new ErrorCode(-2, "Network connect error", "网络连接失败，请检查网络", ErrorCodeType.Retry);
        public static readonly ErrorCode NET_MSG_ERROR = new ErrorCode(-3, "Network message error", "服务器数据异常，请重试", ErrorCodeType.Retry);

        public int Code;
        public string Desc;
        public string Info;
        public ErrorCodeType Type;

        public ErrorCode(int code, string desc, string info, ErrorCodeType type)
        {
            Code = code;
            Desc = desc;
            Info = info;
            Type = type;
        }

        // 服务器返回的错误：{"Desc":..., "Info":..., "Type":...}
        public ErrorCode(int code, JObject error)
        {
            Code = code;
            // A null object is replaced by an empty one, so every field takes its fallback.
            if (error == null)
                error = new JObject();
            Desc = error["Desc"].OptString(DEFAULT.Desc);
            // Info falls back to Desc: {"Desc":"Bad"} gives "Bad" for both Desc and Info, with
            // Type Tip.
            Info = error["Info"].OptString(Desc);
            Type = error["Type"].OptEnum(ErrorCodeType.Tip);
        }

        public static explicit operator int(ErrorCode code)
        {
            return code.Code;
        }

        public override string ToString()
        {
            // Example: NET_CONNECT_ERROR prints as "[-2] Network connect error".
            return "[" + Code + "] " + Desc;
        }
    }
}
