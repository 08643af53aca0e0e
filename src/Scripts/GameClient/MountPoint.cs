/*
 * Serializable pairing of a mount point type with its transform.
 */
using System;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// 挂载点
	/// </summary>
	[Serializable]
	public class MountPoint
	{
		public MountPointType type;
		public Transform point;
	}
}
