using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace Game
{
    /// <summary>
    /// 防守路线：每波敌人从出生点依次出现，自动寻路攻向英雄
    /// </summary>
    public class DefenseRoadLine : MonoBehaviour
    {
        /// <summary>
        /// 敌人出生点，按顺序轮流使用
        /// </summary>
        public Transform[] spawnPoints;

        public float spawnRadius = 3f;

        /// <summary>
        /// 同一波中相邻两个敌人出现的间隔
        /// </summary>
        public float spawnInterval = 0.3f;

        /// <summary>
        /// 当前波次(从 0 开始，未开始为 -1)
        /// </summary>
        public int CurrentArea { get; private set; }

        void Awake()
        {
            CurrentArea = -1;
        }

        /// <summary>
        /// 生成下一波敌人，全部出现后回调
        /// </summary>
        public void Spawn(EnemyGroup[] groups, Action<List<Enemy>> onFinish)
        {
            CurrentArea++;
            StartCoroutine(SpawnWave(groups[CurrentArea].Enemys, onFinish));
        }

        IEnumerator SpawnWave(EnemyDef[] enemyDefs, Action<List<Enemy>> onFinish)
        {
            List<Enemy> spawned = new List<Enemy>();
            for (int i = 0; i < enemyDefs.Length; i++)
            {
                Transform point = spawnPoints != null && spawnPoints.Length > 0 ? spawnPoints[i % spawnPoints.Length] : transform;
                Vector3 pos = point.position + new Vector3(UnityEngine.Random.Range(-spawnRadius, spawnRadius), 0, UnityEngine.Random.Range(-spawnRadius, spawnRadius));
                Enemy e = Enemy.CreateEnemy(pos, point.rotation, enemyDefs[i]);
                e.characterAi.AutoFindPath = true;
                spawned.Add(e);
                if (spawnInterval > 0 && i < enemyDefs.Length - 1)
                {
                    yield return new WaitForSeconds(spawnInterval);
                }
            }
            if (onFinish != null)
            {
                onFinish(spawned);
            }
        }
    }
}
