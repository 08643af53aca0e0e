/*
 * Exposes the ModWorldBoss component through Client's per-type module cache.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModWorldBoss WorldBoss
        {
            get { return GetModule<ModWorldBoss>(); }
        }
    }
}
