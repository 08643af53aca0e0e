/*
 * Places copies of ShowObj at random local points inside an XSize by YSize by ZSize box centred on
 * this object, Rate times per second. Inactive copies are reused before new ones are made. After
 * TotalTime seconds of spawning, the component deactivates its own object, and that destroys every
 * copy. A negative TotalTime spawns with no end.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public class RandomShowInCube : MonoBehaviour
{
	public float XSize;
	public float YSize;
	public float ZSize;

	public float Rate;
	public float TotalTime;

	public GameObject ShowObj;

	Vector3 center;
	List<GameObject> pool = new List<GameObject>();
	float usedTime = 0;
	float onceTime;
	float totalUsedTime = 0;
	// Use this for initialization
	void OnEnable()
	{
		totalUsedTime = usedTime = 0;
		center = transform.position;

		// For example, a Rate of 4 gives one spawn every 0.25 s.
		onceTime = 1 / Rate;
	}

	void OnDisable()
	{
		foreach (var go in pool)
		{
			if (go != null) Destroy(go);
		}
		pool.Clear();
	}

	// Update is called once per frame
	void Update()
	{
		usedTime += Time.deltaTime;
		// At most one copy appears per frame; leftover time stays in usedTime for later frames.
		if (totalUsedTime < TotalTime || TotalTime < 0)
			if (usedTime >= onceTime)
			{
				usedTime -= onceTime;
				// totalUsedTime counts whole spawn intervals, not frame time.
				totalUsedTime += onceTime;
				float x = UnityEngine.Random.Range(-XSize / 2, XSize / 2);
				float y = UnityEngine.Random.Range(-YSize / 2, YSize / 2);
				float z = UnityEngine.Random.Range(-ZSize / 2, ZSize / 2);

				// A pooled copy counts as free only when it has been deactivated itself.
				var go = pool.Find(go0 => !go0.activeSelf);
				if (!go)
				{
					go = Instantiate(ShowObj);
					go.transform.parent = transform;
					pool.Add(go);
				} else { go.SetActive(true); }
				go.transform.localPosition = new Vector3(x, y, z);
			}
		if (totalUsedTime >= TotalTime && TotalTime >= 0)
		{
			gameObject.SetActive(false);
		}
	}

	void OnDrawGizmosSelected()
	{
		Gizmos.DrawWireCube(transform.position, new Vector3(XSize, YSize, ZSize));
	}
}
