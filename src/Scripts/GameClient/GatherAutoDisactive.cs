using UnityEngine;

namespace Game
{
	public class GatherAutoDisactive : MonoBehaviour
	{
		float timer;
		public float time;
		// Use this for initialization
		void OnEnable()
		{
			// Reset on every enable so a reused object stays visible for the full time again.
			timer = 0;
		}

		// Update is called once per frame
		void Update()
		{
			timer += Time.deltaTime;
			if (timer >= time)
			{
                gameObject.SetActive (false);
			}

		}
	}

}
