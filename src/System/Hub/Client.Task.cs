/*
 * Static accessor returning the ModTask instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModTask Task
        {
            get { return GetModule<ModTask>(); }
        }
    }
}
