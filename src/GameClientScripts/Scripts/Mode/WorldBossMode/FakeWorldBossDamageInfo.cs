/*
 * Derives the world boss floor and the progress within that floor from the total damage dealt,
 * where each floor takes a fixed amount of damage set at construction.
 */
using XPlugin.Extensions;
using XPlugin.Security.AntiCheatValue;

namespace Game
{
    public class FakeWorldBossDamageInfo
    {
        private clong _floorUpDamage;

        public FakeWorldBossDamageInfo(long floorUpDamage, long totalDamage)
        {
            _floorUpDamage = floorUpDamage;
        }

        public cint Floor => (Damage / _floorUpDamage + 1).ToInt();

        /// <summary>
        /// Adds the boss-wide total from the last server reply to all three of the local player's
        /// damage buckets.
        /// </summary>
        public clong Damage => GameModeFakeWorldBoss.Ins.worldBossInfo.TotalDamage + GameModeFakeWorldBoss.Ins.MinePlayer.DamageOnClient + GameModeFakeWorldBoss.Ins.MinePlayer.DamageOnBuffer+ GameModeFakeWorldBoss.Ins.MinePlayer.DamageOnServer;

        clong _floorUpNeedDamage => Floor * _floorUpDamage;

        public long MinePlayerDamage => GameModeFakeWorldBoss.Ins.MinePlayer.TotalDamage();

        /// <summary>
        /// Gives the share of the current floor still left to deal: with 1000 per floor and 2500
        /// damage, Floor is 3, the target is 3000, and T is 0.5.
        /// </summary>
        public float T => (float)((double)(_floorUpNeedDamage.Value - Damage.Value) / _floorUpDamage.Value);
    }
}
