/*
 * Mutes this object's AudioSource whenever the global audio toggle switches off, by subscribing to
 * AudioController's change event for the object's lifetime.
 */
using UI;
using UnityEngine;
namespace Game
{
	[RequireComponent(typeof(AudioSource))]
	public class GameAudioControl : MonoBehaviour
	{
		private AudioSource _audioSource;

		// Use this for initialization
		void Awake()
		{
			_audioSource = GetComponent<AudioSource>();
			// Without an AudioSource the object logs a message and never subscribes.
			if (_audioSource == null)
			{
				gameObject.Log(" have no audio source");
                return;
            }
            AudioController.Instance.OnChange += OnAudioToggleChange;
        }

        private void OnAudioToggleChange(bool on)
        {
            _audioSource.mute = !on;
        }

        void OnDestroy()
        {
            // The controller may already be gone during teardown, so unsubscribing happens only
            // while it still exists.
            if (AudioController.Instance != null)
                AudioController.Instance.OnChange -= OnAudioToggleChange;
        }
    }
}
