/*
 * Holds FuncConfig, which ModNetwork.QueryFuncConfig replaces with the server's reply.
 */
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 功能管理：服务器下发的功能开关（FuncConfig）和各功能的开启条件
    /// </summary>
    public partial class ModFuncManager : ClientModule
    {
        public JObject FuncConfig = new JObject();
    }
}
