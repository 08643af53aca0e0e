/*
 * Copies the shared waiting text into its label each time the tip is enabled.
 */
using UnityEngine;

namespace UI
{
    public class WaitingTip : MonoBehaviour
    {
    	public UILabel labText;

    	public WaitingTip()
    	{	
    	}

        private void OnEnable()
        {
            labText.text = UIInfo.ShowWaitingText;
        }
    }
}
