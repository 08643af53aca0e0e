/*
 * Behaves exactly like EnemyAI and only keeps its ArenaEnemy owner, dropping that reference on
 * Dispose.
 */
namespace Game
{
    /// <summary>
    /// 竞技场敌方英雄AI：与敌人AI相同，自动寻找最近的对手并释放技能
    /// </summary>
    public class ArenaEnemyAI : EnemyAI
    {
        protected ArenaEnemy owner;

        public ArenaEnemyAI(CharacterAI ai, ArenaEnemy owner) : base(ai)
        {
            this.owner = owner;
        }

        public override void Dispose()
        {
            base.Dispose();
            owner = null;
        }
    }
}
