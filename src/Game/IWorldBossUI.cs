/*
 * Calls a world boss battle screen must answer: show boss HP with damage info, and show, update
 * and close two countdowns, plain and team.
 */
using GameClient;

namespace Game
{
    /// <summary>
    /// 世界Boss战斗界面
    /// </summary>
    public interface IWorldBossUI : IGameUI
    {
        void ShowBossHP(EnemyDef bossInfo, FakeWorldBossDamageInfo damageinfo);

        void ShowWaitingTime(int time = 0);

        void UpdateWaitingTime(int time);

        void CloseWaitingTime();

        void ShowTeamWaitingTime(int time = 0);

        void UpdateTeamWaitingTime(int time);

        void CloseTeamWaitingTime();
    }
}
