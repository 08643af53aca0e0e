/*
 * Declares a component with no fields or methods of its own.
 */
using UnityEngine;
using HeavyDutyInspector;
using GameClient;

namespace Game
{
	public class LevelDesigner : MonoBehaviour
	{
	}
}
