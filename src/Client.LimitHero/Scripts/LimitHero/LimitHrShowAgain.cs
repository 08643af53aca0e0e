/*
 * Button that repeats the event's last draw. It reads the draw type from LimitHeroBoard when
 * enabled, checks it with the board, then calls Call_1 or Call_10. On success it hands the items
 * to the board's ShowRewardList and refreshes the board and LimitHrShowDialog; on failure it shows
 * BroadcastTip.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class LimitHrShowAgain : MonoBehaviour
    {
        LimitHeroCallType callType;

        void OnEnable()
        {
            // Read each time the object is enabled; clicks use this stored value.
            callType = LimitHeroBoard.instance.CallType;
        }

        void OnClick()
        {
            if (!LimitHeroBoard.instance.CheckIsBuy(callType))
            {
                return;
            }

            // Any type other than Call1 goes to the ten-draw path.
            if (callType == LimitHeroCallType.Call1)
            {
                Client.LimitHero.limitHeroInfo.Call_1(CallOnceCallback);
            }
            else
            {
                Client.LimitHero.limitHeroInfo.Call_10(CallTenthCallback);
            }
        }

        private void CallOnceCallback(bool ret, RewardItemInfo data)
        {
            if (ret)
            {
                // The single item is wrapped in a list so both draw types feed ShowRewardList the
                // same way.
                List<RewardItemInfo> list = new List<RewardItemInfo>();
                list.Add(data);
                LimitHeroBoard.instance.ShowRewardList = list;
                callType = LimitHeroCallType.Call1;
                LimitHeroBoard.instance.UpdateInfo();
                LimitHrShowDialog.instance.UpdateData();
            }
            else
            {
                BroadcastTip.ins.gameObject.SetActive(true);
            }
        }

        private void CallTenthCallback(bool ret, List<RewardItemInfo> list)
        {
            if (ret)
            {
                LimitHeroBoard.instance.ShowRewardList = list;
                callType = LimitHeroCallType.Call10;
                LimitHeroBoard.instance.UpdateInfo();
                LimitHrShowDialog.instance.UpdateData();
            }
            else
            {
                BroadcastTip.ins.gameObject.SetActive(true);
            }
        }
    }
}
