/*
 * Sends a click on its GameObject to the open sweep dialog's QuickPlay.
 */
using UnityEngine;

namespace UI
{
	public class SweepQuickButton : MonoBehaviour
	{
		void OnClick ()
		{
			SweepDialog.instance.QuickPlay();
		}
	}
}
