/*
 * Marker shown at a hit position that hides itself after hideTime seconds; it starts hidden.
 */
using UnityEngine;

namespace Game
{
	public class HitPoint : Singleton<HitPoint>
	{
		[SerializeField]
		private float hideTime = 0.3f;

		float timer;
		protected override void Awake()
		{
			base.Awake ();
			gameObject.SetActive(false);
		}

		void Update()
		{
			timer += Time.deltaTime;
			if(timer>hideTime)
			{
				timer = 0;
				gameObject.SetActive(false);
			}
		}

        public void Hide()
        {
            gameObject.SetActive(false);
        }

		public void ShowAt(Vector3 point)
		{
			// Turning it off first makes the enable callbacks run again, even if the marker was
			// already showing.
			gameObject.SetActive(false);
			timer = 0;
			transform.position = point;
			gameObject.SetActive(true);
		}

	}

}
