/*
 * Holds a battle's team, experience snapshots taken before the battle, the reward and the clear
 * rank. RecodeNowExp and MakeExtraEffect both need Team set, and ResetAll removes the team's extra
 * effects before dropping the team.
 */
using System.Collections.Generic;

namespace GameClient
{
    public class GameInfo
    {
        public TeamInfo Team;
        public ExpState MeOldExp;
        public List<ExpState> HerosOldExp;
        public GameReward Reward;
        public int ClearRank;

        public GameInfo()
        {
            Reward = new GameReward();
        }

        public void Reset()
        {
            MeOldExp.Reset();
            HerosOldExp = null;
            Reward.Reset();
            ClearRank = 0;
        }

        public void ResetAll()
        {
            Reset();
            // Undoes what MakeExtraEffect applied, before the reference is dropped.
            Team.RemoveExtraEffect();
            Team = null;
        }

        /// <summary>
        /// 记录玩家和英雄当前的经验状态
        /// </summary>
        public void RecodeNowExp()
        {
            MeOldExp = Client.Me.Level.DumpState();
            // Adds one entry per Team.Heros slot, and an empty slot gets a fresh ExpState, so each
            // index matches its hero slot; the 3 is only an initial capacity.
            HerosOldExp = new List<ExpState>(3);
            foreach (HeroInfo hero in Team.Heros)
            {
                ExpState state = new ExpState();
                if (hero != null)
                {
                    state = hero.Level.DumpState();
                }
                HerosOldExp.Add(state);
            }
        }

        public void MakeExtraEffect()
        {
            // The artifact and buffs are loaded first so that MakeExtraEffect applies them
            // together.
            Team.LoadArtifact(Client.Me.Artifact);
            Team.LoadBuff(Client.Buff.MyBuffs);
            Team.MakeExtraEffect();
        }
    }
}
