/*
 * Plays the chosen audio once through AudioController, either when the component first starts or
 * each time it is enabled, depending on playOn.
 */
using UnityEngine;

using GameClient;

namespace UI
{
    public class AudioPlay : MonoBehaviour
    {
        public AudioName audioName;
        public PlayOn playOn = PlayOn.OnStart;

        void Start()
        {
            if (playOn == PlayOn.OnStart)
                AudioController.Instance.SetAudio(audioName, false, AudioState.Play);
        }

        void OnEnable() {
            if (playOn == PlayOn.OnEnable)
                AudioController.Instance.SetAudio(audioName, false, AudioState.Play);
        }
    }
}
