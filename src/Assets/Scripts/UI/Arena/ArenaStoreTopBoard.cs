/*
 * Polls the arena coin amount every frame and rewrites the label only when the value changes,
 * using thousands separators. After the first value, each change restarts and replays the scale
 * tween.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class ArenaStoreTopBoard : MonoBehaviour
    {
        public UILabel labCoin;
        public TweenScale scaCoin;

        private int _coinValue;

        void Start()
        {
            InitValue();
            UpdateCoin((int)Client.Me.ArenaCoin.Amount);
        }

        void Update()
        {
            UpdateCoin((int)Client.Me.ArenaCoin.Amount);
        }

        void InitValue()
        {
            _coinValue = -1;
            scaCoin.ResetToBeginning();
        }

        void UpdateCoin(int value)
        {
            if (value != _coinValue)
            {
                labCoin.text = value.ToString("#,0");
                // The -1 set in InitValue marks that nothing has been shown yet, so the first
                // display sets the label without animating.
                if (_coinValue != -1)
                {
                    scaCoin.ResetToBeginning();
                    scaCoin.PlayForward();
                }
                _coinValue = value;
            }
        }
    }
}
