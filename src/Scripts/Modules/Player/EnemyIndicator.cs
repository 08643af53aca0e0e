/*
 * Every LateUpdate this places the object on a circle of radius around the controlled hero, in the
 * horizontal direction of the nearest enemy, and faces it that way. The arrow is shown only while
 * an enemy is found.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 敌人指示器：在操控英雄周围指向最近的敌人，没有敌人时隐藏箭头
    /// </summary>
    public class EnemyIndicator : Singleton<EnemyIndicator>
    {
        /// <summary>
        /// 指示器离英雄的距离
        /// </summary>
        public float radius = 2f;

        /// <summary>
        /// 指向的箭头(没有敌人时隐藏)
        /// </summary>
        public GameObject arrow;

        void LateUpdate()
        {
            Hero hero = Hero.currentControledHero;
            // A missing hero yields no enemy, so the arrow hides and the return below runs before
            // hero is used.
            CharacterCom enemy = hero == null ? null : CharacterManager.FindNearstEneny(hero);
            if (arrow != null)
            {
                arrow.SetActive(enemy != null);
            }
            if (enemy == null)
            {
                return;
            }
            Vector3 dir = enemy.transform.position - hero.transform.position;
            // Flattening to the ground plane keeps a height difference from tilting the indicator
            // or shrinking its distance.
            dir.y = 0;
            if (dir.sqrMagnitude < 0.0001f)
            {
                return;
            }
            dir.Normalize();
            transform.position = hero.transform.position + dir * radius;
            transform.rotation = Quaternion.LookRotation(dir);
        }
    }
}
