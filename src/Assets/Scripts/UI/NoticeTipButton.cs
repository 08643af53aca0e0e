/*
 * Runs the OK or NO callback of the notice being shown, chosen by this button's type, then closes
 * that notice so the next queued one appears.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class NoticeTipButton : MonoBehaviour
    {
        public ActionButtonType buttonType;

    	public NoticeTipButton()
    	{
    	}

        private void OnClick()
        {
            switch (buttonType)
            {
                case ActionButtonType.OK:
                    if (NoticeTip.instance.data.actionOK != null)
                    {
                        NoticeTip.instance.data.actionOK();
                    }
                    break;
                case ActionButtonType.NO:
                    if (NoticeTip.instance.data.actionNO != null)
                    {
                        NoticeTip.instance.data.actionNO();
                    }
                    break;
            }
            // Runs for either type, even when no callback is set.
            NoticeTip.instance.CloseNotice();
        }
    }
}
