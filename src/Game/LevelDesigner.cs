using UnityEngine;
using Resource;
using HeavyDutyInspector;
using GameClient;

namespace Game
{
	public class LevelDesigner : MonoBehaviour
	{
	}
}
