/*
 * Exposes the ModWords component through Client's per-type module cache.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModWords Words
        {
            get { return GetModule<ModWords>(); }
        }
    }
}
