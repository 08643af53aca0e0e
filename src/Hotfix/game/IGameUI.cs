/*
 * Battle UI contract that game modes call to set up hero HP bars, hero and team skills, and
 * artifact skills. Game modes also use it to report deaths and selection and to show or hide the
 * play UI. The isEnemy flags select the enemy side.
 */
using GameClient;

namespace Game
{
    /// <summary>
    /// 战斗界面：各游戏模式通过 GameModeBase.gameUIInterface 驱动
    /// </summary>
    public interface IGameUI
    {
        void UnlockSkill(int heroIndex);

        void InitHeroHpProgress(int heroIndex, CharacterHealth characterHealth, bool isEnemy);

        void InitHeroSkill(int heroIndex, int slotId, CharacterSkillSlot skillInfo);

        void InitTeamSkill(CharacterSkillSlot skillInfo);

        void InitArtifactSkill(CharacterSkillSlot skillInfo, ArtifactInfo artifactInfo);

        void InitEnemyArtifactSkill(CharacterSkillSlot skillInfo, ArtifactInfo artifactInfo);

        void SetHeroInfo(HeroInfo heroInfo, int heroIndex, bool isEnemy);

        void HeroDied(int heroIndex, bool isEnemy);

        void SelectHero(int heroIndex);

        void GetPackage();

        void ShowPlayUI(bool show);
    }
}
