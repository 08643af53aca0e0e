/*
 * Plays the audio chosen in audioName when the object gets NGUI's OnClick message, but only if
 * audioEvent is set to OnClick.
 */
using UnityEngine;

namespace UI
{
    public class AudioButton : MonoBehaviour
    {
        
        public AudioEvent audioEvent;
        public AudioName audioName;        

        /// <summary>
        /// None turns the click sound off for this button.
        /// </summary>
        public enum AudioEvent
        {
            None,
            OnClick
        }

        #region MonoBehaviour functions

        private void OnClick()
        {
            if (audioEvent == AudioEvent.OnClick)
            {     
                AudioController.Instance.SetAudio(audioName, false, AudioState.Play);
            }
        }
        #endregion
    }
}
