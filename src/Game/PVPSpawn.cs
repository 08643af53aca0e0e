/*
 * Holds player spawn points and a static reference to the last awakened instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class PVPSpawn : MonoBehaviour {

	public Transform[] spawns;
	public static PVPSpawn ins;

	void OnValidate()
	{
		// When the array is empty, it fills six slots from children named 1 to 6, and missing
		// children stay null.
		if (spawns == null || spawns.Length == 0) 
		{
			spawns = new Transform[6];
			for (int i = 0; i < spawns.Length; i++) 
			{
				spawns [i] = transform.Find (1 + i + "");
			}
		}
	}

	void Awake()
	{
		ins = this;
	}
}
