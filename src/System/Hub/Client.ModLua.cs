/*
 * Static accessor returning the ModLua instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModLua ModLua
        {
            get { return GetModule<ModLua>(); }
        }
    }
}
