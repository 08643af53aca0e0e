/*
 * Each frame, moves queued tip messages into free items of a fixed pool and moves the other items
 * up. nowIndex counts the items showing: it rises when an item is filled and falls through OnDone.
 * The object deactivates itself once the queue is empty and no item is counted.
 */
using UnityEngine;

namespace UI
{
    public class MsgTip : MonoBehaviour
    {
        public MsgTipItem[] tips;
        private int limit = 3;
        private int nowIndex;

    	public MsgTip()
    	{
    	}

        private void Update()
        {
            if (UIInfo.ShowMsgTipList.Count > 0 && nowIndex < tips.Length)
            {
                for (int i = 0; i < tips.Length; i++)
                {
                    if (!tips[i].gameObject.activeSelf && UIInfo.ShowMsgTipList.Count > 0)
                    {
                        nowIndex ++;
                        tips[i].SetData(UIInfo.ShowMsgTipList[0], OnDone);
                        UIInfo.ShowMsgTipList.RemoveAt(0);
                    }
                    else
                    {
                        tips[i].MoveUp();
                    }
                    if (i == tips.Length - 1)
                    {
                        return;
                    }
                }
            }
            else if (nowIndex == 0)
            {
                // Reached only when the queue is empty and no item is counted as showing.
                gameObject.SetActive(false);
            }
        }

        private void OnDone()
        {
            nowIndex --;
        }
    }
}
