/*
 * Tracks one player's kills and score in a melee match and derives the final total from them.
 * AddKillCount raises the score with each kill using the current field's data, and FinalKill sets
 * the win multiplier. WinBonus, Bonus and Total combine these with the current melee bonus rate
 * each time they are read. The other methods reset the combo, add points, or build the
 * announcement text.
 */
using XPlugin.Security;

namespace GameClient
{
    public class PVPScore
    {
        /// <summary>
        /// 击杀数
        /// </summary>
        public AntiCheatValue.cint KillCount;

        /// <summary>
        /// 连续击杀
        /// </summary>
        public AntiCheatValue.cint ComboKillCount;

        /// <summary>
        /// 分数
        /// </summary>
        public AntiCheatValue.cint Score;

        /// <summary>
        /// 胜利加成
        /// </summary>
        public AntiCheatValue.cfloat WinMulti = 1f;

        /// <summary>
        /// 排名
        /// </summary>
        public AntiCheatValue.cint Ranking;

        /// <summary>
        /// 最大连杀
        /// </summary>
        private AntiCheatValue.cint maxComboKillCount;

        public int WinBonus
        {
            get
            {
                // Extra points from the multiplier alone: Score 200 with WinMulti 1.5 gives 300 -
                // 200 = 100, and the default multiplier of 1 gives 0.
                return (int)(Score.Value * WinMulti.Value - Score.Value);
            }
        }

        public int Bonus
        {
            get
            {
                var bonus = Client.Melee.GetNowBonus();
                // With no current melee bonus nothing is added.
                if (bonus != null)
                {
                    var rate = bonus.BonusRate / 100f;
                    // BonusRate is a percentage of score plus win bonus: rate 20 with Score 200
                    // and WinBonus 100 gives 300 × 0.2 = 60.
                    return (int)((Score.Value + WinBonus) * rate);
                }

                return 0;
            }
        }

        /// <summary>
        /// 总数
        /// </summary>
        public int Total
        {
            get
            {
                // Continuing the example, (int)(200 × 1.5) + 60 = 360.
                return (int)(Score.Value * WinMulti.Value) + Bonus;
            }
        }

        public int MaxComboKillCount
        {
            get
            {
                return maxComboKillCount;
            }
        }

        public void AddKillCount()
        {
            var data = Client.Melee.NowField.Data;
            // 计算
            KillCount++;
            // Each kill adds the base score plus the multi-kill score for every earlier kill in
            // the combo: with base 50 and multi-kill 10, the third combo kill adds 2 × 10 + 50 =
            // 70.
            ComboKillCount++;
            // 连杀积分
            Score += (int)((ComboKillCount - 1) * (float)data.ScoreMultiKill + (float)data.ScoreBase);

            // 检查最大值
            if (ComboKillCount >= MaxComboKillCount)
            {
                // The maximum is kept when ResetComboKill clears the current combo.
                maxComboKillCount = ComboKillCount;
            }

            // 第一滴血
            if (!FakeMeleePlayer.FirstBlood)
            {
                // FirstBlood is a static flag on FakeMeleePlayer, so the first-blood score goes
                // only to the kill that finds it unset.
                FakeMeleePlayer.FirstBlood = true;
                Score += (int)data.ScoreFirstBlood.Value;
            }
        }

        /// <summary>
        /// 结束，终于击败对方角色
        /// </summary>
        public void FinalKill()
        {
            // A ScoreFinalKill of 50 gives (50 + 100) / 100 = 1.5.
            WinMulti = (Client.Melee.NowField.Data.ScoreFinalKill + 100f) / 100f;
        }

        public void ResetComboKill()
        {
            ComboKillCount = 0;
        }

        public void EndKill(int n)
        {
            Score += n;
        }

        /// <summary>
        /// 获得连杀说明字符串
        /// </summary>
        public string GetComboKillString()
        {
            string rs;
            // Fewer than 2 kills in a row gives the plain kill text; otherwise the text includes
            // the count.
            if (ComboKillCount < 2)
            {
                rs = "击杀了";
            }
            else
            {
                rs = string.Format("完成了一次{0}杀！", ComboKillCount);
            }

            return rs;
        }

        /// <summary>
        /// 获得终结连杀说明字符串
        /// </summary>
        public string GetEndKillString()
        {
            string rs = string.Empty;
            // Combos under 4 produce an empty string.
            if (ComboKillCount < 4)
            {
                return rs;
            }

            rs = string.Format("终结了{0}杀！", ComboKillCount);
            return rs;
        }

        /// <summary>
        /// 获取第一滴血说明字符串
        /// </summary>
        public string GetFirstKillString()
        {
            return string.Format("第一滴血！");
        }

        /// <summary>
        /// 获取终结最后的对手说明字符串
        /// </summary>
        public string GetFinalKillString()
        {
            return string.Format("终结了最后的对手，站在了荣誉的巅峰！");
        }
    }
}
