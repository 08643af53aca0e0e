/*
 * Fills the notice dialog from the static UIInfo notice fields each time it is enabled, wraps the
 * button captions in bold tags, and lays out one or two buttons according to NoticeButtonCount.
 */
using UnityEngine;

namespace UI
{
    public class NoticeDialog : MonoBehaviour
    {
        public UILabel labText; //提示内容
        public UILabel labOK; //OK文字
        public UILabel labNO; //Cancel文字
        public GameObject butOK; //显示一个按钮位置
        public GameObject butNO; //显示两个按钮位置

        void OnEnable()
        {
            labText.text = UIInfo.NoticeText;
            labOK.text = "[b]" + UIInfo.NoticeButtonTextOK + "[/b]";
            labNO.text = "[b]" + UIInfo.NoticeButtonTextNO + "[/b]";

            // A count of 1 centres OK at x 0 and hides Cancel; a count of 2 moves OK to x 170 and
            // shows Cancel; any other value leaves positions and visibility unchanged.
            switch (UIInfo.NoticeButtonCount)
            {
                case 1: //一个按钮
                    butOK.transform.SetLocalPositionX(0);
                    butNO.SetActive(false);
                    break;
                case 2://两个按钮
                    butOK.transform.SetLocalPositionX(170);
                    butNO.SetActive(true);
                    break;
                default:
                    break;
            }
        }

    }
}
