/*
 * Moves a black line whenever the camera viewport's y changes, for bars at the screen edge; pos
 * flips the side.
 */
using UnityEngine;
using XPlugin.Update;

namespace UI
{
	// 在机器侧边出现黑边的时候，添加黑色粗线
	public class ScreenBlackLine : MonoBehaviour 
	{
		public Camera camera;
		public GameObject line;
		public int pos = 1;

		private float pixelY = 0;

		void LateUpdate ()
		{
			if (pixelY != camera.rect.y) {
				pixelY = camera.rect.y;
				// E.g. y 0.05 and line scale y 30 give 540 - (54 - 10) = 496.
				float lineY = 540 - (1080 * pixelY - (line.transform.localScale.y - 10) / 2);
				line.transform.SetLocalPositionY(lineY * pos);
			}
		}
	}
}
