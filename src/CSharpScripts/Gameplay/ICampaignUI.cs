/*
 * Campaign battle screen contract, extending IGameUI with coin pickups, the wave count, the
 * auto-walk indicator and the boss health bar.
 */
using GameClient;

namespace Game
{
    /// <summary>
    /// 关卡(冒险)战斗界面
    /// </summary>
    public interface ICampaignUI : IGameUI
    {
        void GetCoin(int count);

        void UpdateWave(int waveCount);

        void ShowAutoWalk(bool isShow);

        void ShowBossHP(EnemyDef bossInfo, CharacterHealth characterHealth);
    }
}
