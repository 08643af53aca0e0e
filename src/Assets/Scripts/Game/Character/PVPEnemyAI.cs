/*
 * Enemy AI subclass that adds no behaviour and only passes ai to the base.
 */
namespace Game
{
    /// <summary>
    /// 角斗场模拟玩家AI：与敌人AI相同，自动寻找最近的其他阵营角色并释放技能
    /// </summary>
    public class PVPEnemyAI : EnemyAI
    {
        public PVPEnemyAI(CharacterAI ai) : base(ai)
        {
        }
    }
}
