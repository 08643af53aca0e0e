/*
 * Battle screen contract for melee mode on top of IGameUI: watch mode, kill announcements,
 * per-player score slots and the enemy VIP buff display.
 */
using GameClient;

namespace Game
{
    /// <summary>
    /// 大乱斗战斗界面
    /// </summary>
    public interface IMeleeUI : IGameUI
    {
        void ShowWatchMode();

        void ShowKillTip(FakeMeleePlayer player, FakeMeleePlayer killedPlayer, CharacterCom kill, CharacterCom beKilled, string info);

        void InitScore(int index, FakeMeleePlayer player, bool isEnemy);

        void InitEnemyVipBuff(TeamInfo enemyTeam);
    }
}
