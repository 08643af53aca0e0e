/*
 * Draws one row of the join-request list: the applicant's icon, how long ago the request was sent,
 * and either agree/refuse buttons or a text giving the outcome. The agree and refuse buttons open
 * a notice dialog. Its confirm callback calls Accept or Refuce on the request. On success it shows
 * a tip, closes the dialog and redraws the row from the same request object.
 */
namespace UI
{
    using UnityEngine;
    using GameClient;

    public class GuildApplyRecordItem : BaseListItem
    {
        public CommonPlayerIcon icon;
        public UILabel labTime;
        public UILabel labButtonText;
        public GameObject goButtons;
        private GuildRequestJoin info;

        #region 活动事件
        public override void OnSetItemData(int index,object obj)
        {
            base.OnSetItemData(index, obj);

            // This is a reference comparison. A new object is stored and drawn, and the same
            // object goes through RefreshData, which also ends in SetItemData, so both paths
            // redraw the row.
            if (this.info != (GuildRequestJoin)obj)
            {
                this.info = (GuildRequestJoin)obj;

                SetItemData();
            }
            else
            {
                RefreshData();
            }
        }

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        public override void RefreshData()
        {
            base.RefreshData();

            SetItemData();
        }

        #endregion
        #region 方法
        public void SetItemData()
        {
            var _icon = info.Avatar;
            icon.SetData(info);
            
            // The elapsed time is formatted and suffixed with "前" ("ago").
            labTime.text = CommonUtil.GetSingleTime(info.RequestTimeBefore)+"前";

            // A dealt request hides the buttons. If it is dealt but neither accepted nor refused,
            // the label keeps whatever text it had before.
            if (info.IsDealt)
            {//请求已处理，不显示按钮，显示文字
                goButtons.SetActive(false);
                labButtonText.alpha = 1f;
                if (info.IsAccepted)
                {
                    labButtonText.text = "已同意请求";
                }
                else if (info.IsRefuced)
                {
                    labButtonText.text = "已拒绝请求";
                }
            }
            else
            {//显示按钮
                goButtons.SetActive(true);
                // The outcome label is hidden through alpha rather than SetActive, so it stays
                // active while buttons are shown.
                labButtonText.alpha = 0f;
            }
        }
        /// <summary>
        /// 同意入会请求
        /// </summary>
        public void AgreeButton()
        {
            // AgreeRequest is only passed as the notice's callback, so nothing is sent until the
            // user confirms.
            DialogRootController.instance.ShowDialog(DialogType.Notice,"是否同意“"+info.Nickname+"”的入会申请？",AgreeRequest);
        }
        /// <summary>
        /// 拒绝入会请求
        /// </summary>
        public void RefucedButton()
        {
            DialogRootController.instance.ShowDialog(DialogType.Notice, "是否拒绝“" + info.Nickname + "”的入会申请？", RefucedRequest);
        }

        void AgreeRequest()
        {
            info.Accept(delegate(GuildOperationState state)
                {
                    if (state == GuildOperationState.Success)
                    {
                        DialogRootController.instance.ShowTipDialog("已同意申请");
                        DialogRootController.instance.CloseDialog();
                        // Redrawing reads the same request object again, so the row switches to
                        // the outcome text if the request now reports itself dealt.
                        SetItemData();
                    }
                    else
                    {
                        GuildCallBackMsg.ShowCallBack(state);
                    }
                });
        }

        void RefucedRequest()
        {
            info.Refuce(delegate(GuildOperationState state)
                {
                    if (state == GuildOperationState.Success)
                    {
                        DialogRootController.instance.ShowTipDialog("已拒绝申请");
                        DialogRootController.instance.CloseDialog();
                        SetItemData();
                    }
                    else
                    {
                        // On failure the notice dialog stays open and only the state's message is
                        // shown.
                        GuildCallBackMsg.ShowCallBack(state);
                    }
                });
        }
        #endregion
    }
}
