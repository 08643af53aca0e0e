/*
 * Defines one road line of three enemy areas split by two doors. OpenNext advances currentArea,
 * opens the door behind it, widens hero navmesh masks and spawns that area's enemies.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;
using HeavyDutyInspector;

namespace Game
{
	public class RoadLineDef : MonoBehaviour 
	{
		public float[] roadLineExtraArgs;
		public static RoadLineDef currentRoadline;

		public DoorNavMeshLayer[] door = new DoorNavMeshLayer[2];
		[Comment("是否关闭绿色触发器（门的正反向）\n如果绿色方块在门和区域之间，则勾选",CommentType.Info)]
		public bool[] closeGreen = new bool[2];

		[ComplexHeader("以下自动生成无需改动", Style.Line)]
		public int index;

		public RoadLineSpawn spawn;

		public RoadLineEnemys[] roadLineEnemys = new RoadLineEnemys[3];

		[System.NonSerialized]
		public int currentArea = -1;

		public void OnValidate()
		{
			if (spawn == null)
				spawn = GetComponentInChildren<RoadLineSpawn> ();

			// Rebuilt on every validation from the children Enemys0 to Enemys2, one per area.
			roadLineEnemys = new RoadLineEnemys[3];
			for (int i = 0; i < 3; i++) 
			{
				roadLineEnemys [i] = transform.Find ("Enemys" + i).GetComponent<RoadLineEnemys> ();
			}
		}
		void Awake()
		{
			currentRoadline = this;
		}

		void OpenArea(int index)
		{
			if (index < 2) 
			{
				// True disables the door's left trigger, and false disables its right one.
				if (closeGreen [index]) 
				{
					door [index].leftTrigger.gameObject.SetActive (false);
				} 
				else 
				{
					door [index].rightTrigger.gameObject.SetActive (false);
				}
			}
		}

		public List<Enemy> OpenNext(EnemyGroup[] enemygroups)
		{
			if (currentArea != -1)
			{
				door [currentArea].OpenDoor ();

				for(int i =0;i<Hero.heros.Length;++i)
				{
					if (Hero.heros [i] != null) 
					{
						// Adds the door's navmesh layer bit so heroes can path through the open
						// door; for example, layer 3 sets the value 8.
						Hero.heros [i].characterControl.agent.areaMask |= (1 << door [currentArea].doorNavMeshLayer);
					}
				}
			}
			currentArea++;
			// The first call goes from -1 to area 0 without opening a door, and area 2 has no
			// trigger to disable.
			OpenArea (currentArea);
			return roadLineEnemys [currentArea].SpawnEnemy(enemygroups[currentArea].Enemys);
		}
	}
}
