/*
 * Rune slot button that opens the equipment dialog for the shown hero's rune stone at index. It
 * also lays out its stars on an arc around its center.
 */
using UnityEngine;
using GameClient;
using XLua;

namespace UI {
	public class RuneButton : MonoBehaviour {

		public int index;
		public GameObject[] stars;

		public float radius = -39;
		public float angle = 30;


		void Start () {
				
		}

		void OnClick () {
            DialogRootController.instance.ShowDialog(DialogType.Equipment, UIInfo.ShowHeroInfo.RuneStones[index]);
        }

		//设置五星
		public void SetStarLayout(int _starCount)
		{
			IniStars ();
			// The angles are spread symmetrically around zero. With 3 stars and angle 30, they are
			// 30, 0 and -30 degrees. The negative radius of -39 puts the arc below the center.
			float startAngle = ((_starCount - 1) * angle) / 2;
			for (int i = 0; i < _starCount; i++) {
				float thisAngle = Mathf.Deg2Rad * (startAngle - i * angle);
				stars [i].SetActive (true);
				stars [i].transform.localPosition = new Vector3 (Mathf.Sin (thisAngle) * radius, Mathf.Cos (thisAngle) * radius, 0);
			}
		}

		void IniStars()
		{
			for (int i = 0; i < stars.Length; i++) {
				stars [i].SetActive (false);
			}
		}
	}
}
