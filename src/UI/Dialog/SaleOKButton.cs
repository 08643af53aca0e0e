/*
 * Sends a confirm click to SellDialog.SellButton through the static instance.
 */
using UnityEngine;

namespace UI
{
	public class SellOKButton : MonoBehaviour
	{
		void OnClick ()
		{
			SellDialog.instance.SellButton ();
		}

	}
}
