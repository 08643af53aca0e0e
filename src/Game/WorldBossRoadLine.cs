/*
 * Singleton holding boss and player spawn points. CreateBoss builds a FakeWorldBoss at the boss
 * point's position and rotation.
 */
using UnityEngine;
using GameClient;

namespace Game
{
	public class WorldBossRoadLine : Singleton<WorldBossRoadLine>
	{
		public Transform BossSpawnPoint;
		public WorldBossPlayerSpawns PlayerSpawnPoint;

		public void CreateBoss(EnemyDef enemyDef)
		{
			Vector3 spawnPoint = BossSpawnPoint.position;
			Quaternion spawnRotation = BossSpawnPoint.rotation;
			FakeWorldBoss.Create (spawnPoint, spawnRotation, enemyDef);
		}
	}
}
