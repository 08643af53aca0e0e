/*
 * Returns one of the spawn transforms, chosen uniformly at random.
 */
using UnityEngine;
using GameClient;

namespace Game
{
	public class WorldBossPlayerSpawns : MonoBehaviour 
	{
		public Transform[] spawns;

		public Transform GetRandomSpawn()
		{
			return spawns [Random.Range (0, spawns.Length)];
		}
	}
}
