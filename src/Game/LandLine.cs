/*
 * Publishes this object's transform in a static field when it awakes.
 */
using UnityEngine;
using GameClient;

namespace Game
{
	public class LandLine : MonoBehaviour 
	{
		public static Transform ins;

		void Awake()
		{
			ins = transform;
		}
	}
}
