/*
 * Shows or hides a red dot, by its alpha, according to the NotifyMark of the altar at the given
 * index. It subscribes while enabled and unsubscribes when disabled, and the dot changes only when
 * OnChange fires.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class AltarRedPoint : MonoBehaviour
    {
        public UISprite sprRedPoint;
        public int index;
        
        void OnEnable()
        {
            AltarInfo _info = GameClient.Client.Altar[index];
            if (_info != null)
            {
                _info.NotifyMark.OnChange += IsRedPointShow;
            }
        }

        void OnDisable()
        {
            AltarInfo _info = GameClient.Client.Altar[index];
            if (_info != null)
            {
                _info.NotifyMark.OnChange -= IsRedPointShow;
            }
        }
        public void IsRedPointShow(bool _isShow)
        {
            sprRedPoint.alpha = _isShow ? 1 : 0;

        }
    }
}
