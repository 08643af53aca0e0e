/*
 * Static accessor returning the ModCarnival instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModCarnival Carnival
        {
            get { return GetModule<ModCarnival>(); }
        }
    }
}
