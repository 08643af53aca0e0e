/*
 * Shows the head of the shared notice queue as a one- or two-button prompt and steps through the
 * queue as each notice is closed. OnEnable shows the first queued entry, and the static instance
 * lets button handlers reach the current data. CloseNotice removes the head, then shows the next
 * entry or closes the notice tip when none remain. NoticeTipData carries the text, button labels,
 * button count and optional callbacks.
 */
using System;
using UnityEngine;
using GameClient;

namespace UI
{
    public class NoticeTip : MonoBehaviour
    {
        public static NoticeTip instance;
        public UILabel labText;
        public UILabel labOK,labNO;
        public GameObject butOK,butNO;

        public NoticeTipData data;

    	public NoticeTip()
    	{	
    	}

        private void Awake()
	    {
            instance = this;
	    }

        private void OnEnable()
        {
            // Reads index 0 directly, so the queue needs an entry before this object is enabled.
            SetData(UIInfo.ShowNoticeTipData[0]);
        }

        private void SetData(NoticeTipData _data)
        {
            if (_data == null)
            {
                return;
            }
            data = _data;
            labText.text = data.text;
            // Button labels are wrapped in bold markup.
            labOK.text = "[b]" + data.textOK + "[/b]";
            labNO.text = "[b]" + data.textNO + "[/b]";

            // One button centres OK and hides NO; two buttons move OK to x 150 and show NO; any
            // other count leaves the layout unchanged.
            switch (data.buttonCount)
            {
                case 1:
                    butOK.transform.SetLocalPositionX(0);
                    butNO.SetActive(false);
                    break;
                case 2:
                    butOK.transform.SetLocalPositionX(150);
                    butNO.SetActive(true);
                    break;
                default:
                    break;

            }
        }

        public void CloseNotice()
        {
            if (UIInfo.ShowNoticeTipData.Count > 0)
            {
                UIInfo.ShowNoticeTipData.RemoveAt(0);
            }

            if (UIInfo.ShowNoticeTipData.Count > 0)
            {
                SetData(UIInfo.ShowNoticeTipData[0]);
            }
            else
            {
                TipRootController.instance.CloseTip(TipType.Notice);
            }
        }

        public class NoticeTipData{

            public string text;
            public int buttonCount;
            public string textOK;
            public string textNO;
            public Action actionOK;
            public Action actionNO;

            /// <summary>
            /// By default a notice has two buttons with fixed confirm and cancel labels and no
            /// callbacks.
            /// </summary>
            public NoticeTipData(string _text,
                                    Action _actionOK = null,
                                    Action _actionNO = null,
                                    int _buttonCount = 2,
                                    string _textOK = "确定",
                                    string _textNO = "取消")
            {
                text = _text;
                buttonCount = _buttonCount;
                textOK = _textOK;
                textNO = _textNO;
                actionOK = _actionOK;
                actionNO = _actionNO;
            }
        }

    }
}
