/*
 * Each time it is enabled, stacks the buttons downward. A button counts only if it is active and
 * its alpha is not zero, so hidden buttons leave no gap.
 */
using UnityEngine;

namespace UI
{
	public class OptionDialog : MonoBehaviour
	{
		private void OnEnable()
		{
			this.SetData();
		}

		private void SetData()
		{
			int num = 0;
			UIWidget[] array = this.buttons;
			foreach (UIWidget uiwidget in array)
			{
				if (uiwidget.gameObject.activeSelf && uiwidget.alpha != 0f)
				{
					// With cellHeight 60, the visible buttons get local Y values of 0, -60 and
					// -120, in array order.
					uiwidget.transform.SetLocalPositionY((float)(-(float)num) * this.cellHeight);
					num++;
				}
			}
		}

		public UIWidget[] buttons;

		public float cellHeight;
	}
}
