/*
 * Shows the player's melee coin amount and polls it every frame. Whenever the value changes after
 * the first display, it replays a scale tween on the coin.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	/// <summary>
	/// 角斗币商店顶部面板
	/// </summary>
	public class MeleePVPStoreTopBoard : MonoBehaviour
	{
		public UILabel labCoin;
		public TweenScale scaCoin;
		private int _coinValue;
		
		/// <summary>
		/// 初始化显示值为-1
		/// </summary>
		void Start ()
		{
			InitValue ();
			UpdateCoin ((int)Client.Me.MeleeCoin.Amount); 
		}
		void InitValue ()
		{
			// -1 means nothing has been shown yet, so the first UpdateCoin in Start sets the text
			// without playing the tween.
			_coinValue = -1;
			scaCoin.ResetToBeginning ();
		}
		
		void Update ()
        { 
			UpdateCoin ((int)Client.Me.MeleeCoin.Amount); 
		}
		
		/// <summary>
		/// 角斗币改变时调用
		/// </summary>
		void UpdateCoin (int value)
		{ 
			if (value != _coinValue) {
				labCoin.text = value.ToString ("#,0");
				//若显示值不为-1，则播放缩放动画
				if (_coinValue != -1) {
					scaCoin.ResetToBeginning ();
					scaCoin.PlayForward ();
				}
				_coinValue = value;
			}
		}
	}
}
