using UnityEngine;

using GameClient;

namespace UI
{
    public class AudioPlay : MonoBehaviour
    {
        public AudioName audioName;
        public PlayOn playOn = PlayOn.Start;

        void Start()
        {
            if (playOn == PlayOn.Start)
                AudioController.Instance.SetAudio(audioName, false, AudioState.Play);
        }

        void OnEnable() {
            if (playOn == PlayOn.OnEnable)
                AudioController.Instance.SetAudio(audioName, false, AudioState.Play);
        }
    }
}
