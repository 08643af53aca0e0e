/*
 * Scene singleton that holds where the player's team and the enemy team spawn.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 竞技场类场景的出生点：己方与敌方队伍的位置和朝向
    /// </summary>
    public class ArenaSpawn : Singleton<ArenaSpawn>
    {
        public Transform playerSpawn;
        public Transform enemySpawn;
    }
}
