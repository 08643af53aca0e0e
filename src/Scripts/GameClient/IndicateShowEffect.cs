/*
 * Effect placed at the enemy indicator that hides itself autoDisactiveTime seconds after each
 * enable. Show creates it on first use.
 */
using UnityEngine;

namespace Game
{
	public class IndicateShowEffect : MonoBehaviour
	{
		public static IndicateShowEffect ins;

		public float autoDisactiveTime = 3f;

		float timer;
		// Use this for initialization
		void Awake()
		{
			ins = this;

		}

		void OnEnable()
		{
			timer = 0f;
		}
		// Update is called once per frame
		void Update()
		{

			timer += Time.deltaTime;
			if(timer>=autoDisactiveTime)
			{
				gameObject.SetActive(false);
			}
		}


		public static void Show()
		{
			if(ins==null)
			{
				// The loaded object's Awake is expected to set ins, which the next line then uses.
				GameObjectUtility.LoadAndIns("IndicatorShowUp");
			}
			ins.transform.position = EnemyIndicator.Ins.transform.position;
			ins.gameObject.SetActive(true);
		}
		
		public static void Hide()
		{
			ins.gameObject.SetActive(false);
		}
	}

}
