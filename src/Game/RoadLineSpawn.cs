/*
 * Draws editor gizmos for a spawn point: an icon, cubes 3 units ahead, right and left, and a wire
 * sphere.
 */
using UnityEngine;
using GameClient;

namespace Game
{
	public class RoadLineSpawn : MonoBehaviour {
		
		[System.NonSerialized]
		public float spawnRadius = 4;

		void OnDrawGizmos()
		{
			Gizmos.DrawIcon (transform.position, "spawn.psd");
			Gizmos.DrawCube (transform.position + transform.forward * 3f, Vector3.one * 1f);
			Gizmos.DrawCube (transform.position + transform.right * 3f, Vector3.one * 1f);
			Gizmos.DrawCube (transform.position + transform.right * -3f, Vector3.one * 1f);

			Gizmos.DrawWireSphere (transform.position, spawnRadius);
		}
	}
}
