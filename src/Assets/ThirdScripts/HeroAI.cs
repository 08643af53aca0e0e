/*
 * Hero AI: with auto pathing it chases enemies as AIBase does; otherwise it follows the
 * player-controlled hero.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 英雄AI：自动释放技能；非玩家操控的英雄在不自动寻路时跟随玩家操控的英雄
    /// </summary>
    public class HeroAI : AIBase
    {
        public float followDistance = 4f;

        protected Hero hero;

        public HeroAI(CharacterAI ai, Hero hero) : base(ai)
        {
            this.hero = hero;
        }

        public override void OnIdleEnd()
        {
            if (characterAi.AutoFindPath)
            {
                RunToNearestEnemy();
                return;
            }
            Hero leader = Hero.currentControledHero;
            // No leader, a dead leader, or being the leader itself means staying put.
            if (leader == null || leader == hero || !leader.characterHealth.isAlive)
            {
                return;
            }
            // With followDistance 4, a leader 5 units away sends this hero to the leader's exact
            // position; at 3 units it stays.
            if (Vector3.Distance(leader.transform.position, hero.transform.position) > followDistance)
            {
                characterAi.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, leader.transform.position);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            hero = null;
        }
    }
}
