/*
 * Plain holder for an artifact's level and five stat values, passed to ArtifactResultDialog.
 */
namespace UI
{
    public class ArtifactPropInfo
    {
        public int lv;
        public int hp;
        public int at;
        public int mat;
        public int df;
        public int mdf;
    }
}
