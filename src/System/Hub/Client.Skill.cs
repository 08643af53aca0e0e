/*
 * Static accessor returning the ModSkill instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModSkill Skill
        {
            get { return GetModule<ModSkill>(); }
        }
    }
}
