/*
 * A section entry in the scrolling list for one page of servers. It labels itself with the page's
 * zone range, pushes its page to the grid on click, and fades its selection sprite in while its
 * page is the one shown.
 */
using System;
using System.Collections.Generic;
using GameClient;
using UnityEngine;
using XLua;

namespace UI
{
    public class ServerSectionItem : BaseListItem
    {
        public float smoothTime = 0.1f;
        public UILabel labSectionName;

        public List<ServerInfo> data;
        public UISprite selected;

        private float targetAlpha;
        private float currentSpeed;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);

            // The reference comparison skips relabelling when the same page list is set again.
            if (data != (List<ServerInfo>)obj)
            {
                data = (List<ServerInfo>)obj;
                // Trailing nulls are padding, so the range ends at the last real server; for
                // example, Index 10 to 19 gives "011--020" plus the zone suffix.
                int _count = data.Count - 1;
                while (data[_count] == null)
                {
                    _count--;
                }
                labSectionName.text = (data[0].Index + 1).ToString("000") + "--" + (data[_count].Index+1).ToString("000")+"区";
            }

        }

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        private void OnEnable()
        {


        }

        private void OnClick()
        {
            ServerList.instance.SetServerListData(data);
        }

        void Update()
        {
            targetAlpha = data == ServerList.instance.nowSection ? 1 : 0;
            if (selected.alpha != targetAlpha)
            {
                selected.alpha = Mathf.SmoothDamp(selected.alpha, targetAlpha, ref currentSpeed, smoothTime);
            }

        }
    }
}
