/*
 * When the skill spawns, the object is pushed away from its spawn point by Distance and an
 * optional random offset. It then flies back in a straight line, covering the whole way over
 * TotalTime seconds.
 */
using UnityEngine;
using OBROBEXUtility;

namespace Game
{
	/// <summary>
	/// Meteorite.
	/// </summary>
	public class Meteorite : SkillBaseAssist
	{
		public Vector3 Distance;
		private Vector3 newDis;
		public float TotalTime;

		public bool UseRandomBirth;
		public RangeFloat RandomBirthX;
		public RangeFloat RandomBirthY;
		public RangeFloat RandomBirthZ;
		private float usedTime;

		void Awake()
		{
			skillBase.doSkillSpawned += OnSkillSpawned;
		}

		void OnSkillSpawned()
		{
			var startPos = transform.position;
			transform.position += Distance;
			usedTime = 0;
			if (UseRandomBirth)
			{
				// Each axis gets a random value between that axis range's min and max.
				transform.position += new Vector3(Random.Range(RandomBirthX.min * 10000, RandomBirthX.max * 10000) / 10000,
					Random.Range(RandomBirthY.min * 10000, RandomBirthY.max * 10000) / 10000,
					Random.Range(RandomBirthZ.min * 10000, RandomBirthZ.max * 10000) / 10000);
			}
			// newDis is taken after all the offsets are applied, so it leads back to the spawn
			// point from wherever the object ended up.
			newDis = startPos - transform.position;
		}

		// Update is called once per frame
		void Update()
		{
			if (usedTime < TotalTime)
			{
				usedTime += Time.deltaTime;
				// Each frame covers the deltaTime/TotalTime share of the return vector.
				transform.position += (Time.deltaTime / TotalTime) * newDis;
			}
		}
	}
}
