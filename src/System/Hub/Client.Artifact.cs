/*
 * Static accessor returning the ModArtifact instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModArtifact Artifact
        {
            get { return GetModule<ModArtifact>(); }
        }
    }
}
