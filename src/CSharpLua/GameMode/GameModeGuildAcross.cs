/*
 * Adds a time-up decision by remaining health to the arena mode. Start totals the maximum HP of
 * the enemies and heroes present after base.Start. When time runs out, GameOverTimeUp compares
 * each side's remaining share of its total, runs win or fail at once and schedules the matching
 * Delay method on the client timer.
 */
using UnityEngine;

namespace Game
{
    public class GameModeGuildAcross : GameModeArena
    {
        public override void Start()
        {
            base.Start();
            foreach (ArenaEnemy e in enemies)
            {
                if (e != null)
                {
                    enemiesTotalHP += e.characterHealth.HPMax;
                }
            }
            foreach (Hero h in Hero.heros)
            {
                if (h != null)
                {
                    herosTotalHP += h.characterHealth.HPMax;
                }
            }
        }

        public override void GameTimeUpDelay()
        {
            GameOverTimeUp();
        }

        private void GameOverTimeUp()
        {
            // GetTeamLeftPerHP(true) measures the enemies and false the heroes, so the test below
            // wins when the heroes' share is at least the enemies'; e.g. heroes at 600 of 1000
            // (0.6) against enemies at 300 of 1000 (0.3) win, and a tie also wins.
            float herosLeftPerHP = GetTeamLeftPerHP(true);
            float enemiesLeftPerHP = GetTeamLeftPerHP(false);
            // Rounds the delay up to a whole number before adding it to NowTimeStamp.
            int delay = Mathf.CeilToInt(gameManager.delayTime);
            if (enemiesLeftPerHP >= herosLeftPerHP)
            {
                GameClient.Client.Timer.AddTimer(GameClient.Client.System.NowTimeStamp + delay, GameWinDelay);
                GameWin(null);
            }
            else
            {
                GameClient.Client.Timer.AddTimer(GameClient.Client.System.NowTimeStamp + delay, GameFailDelay);
                GameFail();
            }
        }

        private float herosTotalHP = 0;
        private float enemiesTotalHP = 0;
        /// <summary>
        /// Divides current HP by the maximum HP totalled in Start; heroes count only while alive,
        /// while every listed enemy counts.
        /// </summary>
        private float GetTeamLeftPerHP(bool isEnemy)
        {
            float TotalHP = isEnemy ? enemiesTotalHP : herosTotalHP;
            float HPLeft = 0;
            if (isEnemy)
            {
                foreach (ArenaEnemy e in enemies)
                {
                    HPLeft += e.characterHealth.HP;
                }
            }
            else
            {
                foreach (Hero h in Hero.heros)
                {
                    if (h != null && h.characterHealth.isAlive)
                    {
                        HPLeft += h.characterHealth.HP;
                    }
                }
            }
            return HPLeft / TotalHP;
        }
    }
}
