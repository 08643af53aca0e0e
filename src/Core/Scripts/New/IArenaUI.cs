/*
 * Adds enemy combo-skill setup to the shared battle UI contract.
 */
namespace Game
{
    /// <summary>
    /// 竞技场战斗界面
    /// </summary>
    public interface IArenaUI : IGameUI
    {
        void InitEnemyComboSkill(CharacterSkillSlot skillInfo);
    }
}
