/*
 * Deactivates its own GameObject as soon as it is enabled.
 */
using UnityEngine;

namespace UI
{
	public class FeedbackButton : MonoBehaviour
	{
		private void OnEnable()
		{
			gameObject.SetActive(false);
		}
	}
}
