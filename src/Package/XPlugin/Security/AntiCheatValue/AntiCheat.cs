/*
 * Shared helpers for the encrypted value types: a random key source, checksum functions that each
 * value recomputes on read, and the OnCheat event raised when a checksum no longer matches.
 */
using System;

namespace XPlugin.Security.AntiCheatValue
{
    // 防作弊值的公共部分：随机密钥与校验失败通知
    public static class AntiCheat
    {
        // 内存中的值被篡改时触发
        public static event Action OnCheat;

        private static readonly Random random = new Random();

        internal static int NewKey()
        {
            // System.Random is not thread-safe, so callers share it under a lock; keys fall in 1
            // to int.MaxValue - 1.
            lock (random)
            {
                return random.Next(1, int.MaxValue);
            }
        }

        internal static long NewLongKey()
        {
            // The low half is cast to uint so its sign bit does not fill the high 32 bits.
            return ((long)NewKey() << 32) | (uint)NewKey();
        }

        internal static void ReportCheat()
        {
            Action handler = OnCheat;
            if (handler != null)
                handler();
        }

        // 校验码：密文左移与密钥异或，全零（默认值）时为零
        internal static int Check(int enc, int key)
        {
            // The encoded value is rotated left by 7 bits, so 1 becomes 128, then XORed with the
            // key.
            return ((enc << 7) | (int)((uint)enc >> 25)) ^ key;
        }

        internal static long Check(long enc, long key)
        {
            return ((enc << 13) | (long)((ulong)enc >> 51)) ^ key;
        }
    }
}
