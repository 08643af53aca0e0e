/*
 * Polls the player's conquest coins each frame and rewrites the label only on change; -1 means
 * nothing shown yet, so the first value fills the label without playing the scale tween.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class ConquestStoreTopBoard : MonoBehaviour
    {

        public UILabel labCoin;

        public TweenScale scaCoin;

        int _coinValue;

        void Start()
        {
            InitValue();
            UpdateCoin((int)Client.Me.ConquestCoin.Amount);
        }

        void Update()
        {
            UpdateCoin((int)Client.Me.ConquestCoin.Amount);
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
                
                // "#,0" adds group separators, e.g. 12345 becomes 12,345 in an English culture.
                labCoin.text = value.ToString("#,0");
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
