/*
 * Spawns enemies around this point for one road-line area and sets their navmesh masks.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace Game
{
	public class RoadLineEnemys : MonoBehaviour 
	{
		[SerializeField]
		private float spawnRadius = 5;

		public List<Enemy> SpawnEnemy(EnemyDef[] enemyDefs)
		{
			List<Enemy> spawnEnemys = new List<Enemy>();
			for (int i = 0; i < enemyDefs.Length; i++) 
			{
				Vector3 pos = transform.position;
				// Picks a random offset inside a square of side 2*spawnRadius on the ground plane.
				pos = transform.position + new Vector3 (Random.Range (-spawnRadius, spawnRadius), 0, Random.Range (-spawnRadius, spawnRadius));
				Enemy e = Enemy.CreateEnemy (pos, transform.rotation, enemyDefs [i]);

				// Enemies of area 1 or 2 may also cross the door just opened behind them.
				if (RoadLineDef.currentRoadline.currentArea > 0) 
				{
					e.characterControl.agent.areaMask |= (1 << RoadLineDef.currentRoadline.door [RoadLineDef.currentRoadline.currentArea - 1].doorNavMeshLayer);
				}

				if (enemyDefs [i].IsSanta) 
				{
					e.characterAi.AI = new EnemyEggAI (e.characterAi);
					// Replaces every bit, including the door bit, and leaves only area bit 0.
					e.characterControl.agent.areaMask = 1;
				}

				spawnEnemys.Add (e);
			}
			return spawnEnemys;
		}
	}
}
