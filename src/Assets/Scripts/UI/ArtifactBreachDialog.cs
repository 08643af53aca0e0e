/*
 * Runs the breach panel for one artifact. On enable it loads ArtifactBoard.NowArtifact, binds up
 * to three breach-ticket icons to a fresh ArtifactTicketsCount, and shows the next level. Every
 * frame, Update turns the chosen tickets into a list, asks the artifact for the resulting success
 * rate, and redraws the rate, ticket icons and material costs. DoBreach checks the material,
 * snapshots the current stats, sends the breach with the chosen tickets, and on reply passes the
 * old and new stats to ArtifactResultDialog. The counter object is the shared state: the icons
 * change it through delegates, and this class reads it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 符文突破
    /// </summary>
    internal class ArtifactBreachDialog : MonoBehaviour 
    {
        /// <summary>
        /// 突破前符文
        /// </summary>
        public CommonArtifactIcon beforeIcon;

        /// <summary>
        /// 突破后符文
        /// </summary>
        public CommonArtifactIcon afterIcon;

        /// <summary>
        /// 突破后等级
        /// </summary>
        public UILabel txtAfterLevel;

        /// <summary>
        /// 突破概率
        /// </summary>
        public UILabel txtProbability;

        /// <summary>
        /// 需要龙晶
        /// </summary>
        public UILabel txtNeedCost;

        /// <summary>
        /// 拥有龙晶
        /// </summary>
        public UILabel txtRemain;

        /// <summary>
        /// 剩余可使用神临丹的个数
        /// </summary>
        public UILabel txtUseTicket;

        /// <summary>
        /// 神临丹图标
        /// [0]:初级
        /// [1]:中级
        /// [2]:高级
        /// </summary>
        public ArtifactBreachIcon[] TicketIcons;
        
        /// <summary>
        /// 突破的符文信息
        /// </summary>
        private GameClient.ArtifactInfo artifactInfo;

        /// <summary>
        /// 神临丹数量
        /// </summary>
        public ArtifactTicketsCount ticketsCount;

        public ArtifactBreachDialog()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }
        
        void OnEnable()
        {
            if (__Hotfix0_OnEnable != null)
            {
                __Hotfix0_OnEnable(this);
                return;
            }

            // NowArtifact must be set before the panel is enabled, because SetData reads its Level
            // without a null check.
            SetData(ArtifactBoard.NowArtifact);
        }

        /// <summary>
        /// 设置界面数据
        /// </summary>
        /// <param name="info"></param>
        public void SetData(GameClient.ArtifactInfo info)
        {
            if (__Hotfix0_SetData != null)
            {
                __Hotfix0_SetData(this, info);
                return;
            }

            // A new counter on each call clears any tickets picked last time. An allMax of 3 caps
            // the total across all three tiers.
            ticketsCount = new ArtifactTicketsCount();
            ticketsCount.allMax = 3;

            var itemList = GameClient.Client.Item.GetItems(GameClient.ItemType.ArtifactBreachTicket);
            // Slot order fixes the tier: item 0 is low, 1 is mid and 2 is high. Each icon's add
            // and subtract calls go to that tier's methods on the counter. A tier whose item is
            // absent keeps a null item in the counter.
            for (int i = 0; i < itemList.Count; i++)
            {
                TicketIcons[i].SetIconData(itemList[i]);
                if (i == 0)
                {
                    TicketIcons[i].SetCountFunc(ticketsCount.AddLowCount, ticketsCount.SubLowCount);
                    ticketsCount.lowItem = itemList[i];
                }
                if (i == 1)
                {
                    TicketIcons[i].SetCountFunc(ticketsCount.AddMidCount, ticketsCount.SubMidCount);
                    ticketsCount.midItem = itemList[i];
                }
                if (i == 2)
                {
                    TicketIcons[i].SetCountFunc(ticketsCount.AddHighCount, ticketsCount.SubHighCount);
                    ticketsCount.highItem = itemList[i];
                }
            }

            artifactInfo = info;
            beforeIcon.SetData(artifactInfo);
            // Both icons show the same artifact; only the level label below differs.
            afterIcon.SetData(artifactInfo);

            // Shows the level one above the current one; for example, a level 4 artifact shows
            // Lv.5.
            txtAfterLevel.text = "Lv." + (artifactInfo.Level.Level + 1);
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        public void Update()
        {
            if (__Hotfix0_Update != null)
            {
                __Hotfix0_Update(this);
                return;
            }

            // Update is Unity's per-frame call, so the rate, counts and costs follow ticket clicks
            // without explicit refresh calls.
            var List = getTicketsList();
            int rate = artifactInfo.BreachRate(List);
            txtProbability.text = rate + "%";

            var itemList = GameClient.Client.Item.GetItems(GameClient.ItemType.ArtifactBreachTicket);
            for (int i = 0; i < itemList.Count; i++)
            {
                // Re-binding each frame makes every icon run UpdateData, which is how its count
                // label picks up changes made through the counter.
                TicketIcons[i].SetIconData(itemList[i]);
            }

            // Shows how many more tickets are allowed out of the cap; with allMax 3 and two
            // chosen, the label reads 1/3.
            int Num = ticketsCount.allMax - ticketsCount.allCount;
            txtUseTicket.text = Num + "/" + ticketsCount.allMax;
            txtNeedCost.text = artifactInfo.BreachMatAmount.ToString();
            txtRemain.text = GameClient.Client.Me.ArtifactBreachMat.Amount.ToString();
        }

        /// <summary>
        /// 获取已选用的神临丹列表
        /// </summary>
        public List<GameClient.ItemData> getTicketsList()
        {
            if (__Hotfix0_getTicketsList != null)
            {
                return __Hotfix0_getTicketsList(this);
            }

            // Expands the per-tier counts into repeated item entries in low, mid, high order; for
            // example, lowCount 2 and highCount 1 give [low, low, high]. A tier's count only rises
            // through its bound icon, so a non-zero count means that slot's item exists.
            var itemList = GameClient.Client.Item.GetItems(GameClient.ItemType.ArtifactBreachTicket);
            List<GameClient.ItemData> List = new List<GameClient.ItemData>();

            for (int i = 0; i < ticketsCount.lowCount; i++)
            {
                List.Add(itemList[0]);
            }
            for (int i = 0; i < ticketsCount.midCount; i++)
            {
                List.Add(itemList[1]);
            }
            for (int i = 0; i < ticketsCount.highCount; i++)
            {
                List.Add(itemList[2]);
            }
            
            return List;
        }

        /// <summary>
        /// 参悟突破
        /// </summary>
        public void DoBreach()
        {
            if (__Hotfix0_DoBreach != null)
            {
                __Hotfix0_DoBreach(this);
                return;
            }

            // Refuses before sending anything when the owned breach material is below the cost.
            if (GameClient.Client.Me.ArtifactBreachMat.Amount < artifactInfo.BreachMatAmount)
            {
                DialogRootController.instance.ShowTipDialog("龙晶数量不足，无法突破");
                return;
            }

            ArtifactPropInfo newInfo = null;
            // The stats are captured before the request so the result dialog can compare them;
            // each one is floored to an int.
            ArtifactPropInfo oldInfo = new ArtifactPropInfo();
            oldInfo.lv = artifactInfo.Level.Level;
            oldInfo.hp = Mathf.FloorToInt(artifactInfo.Attr.Life.ToFloat());
            oldInfo.at = Mathf.FloorToInt(artifactInfo.Attr.PAttack.ToFloat());
            oldInfo.mat = Mathf.FloorToInt(artifactInfo.Attr.MAttack.ToFloat());
            oldInfo.df = Mathf.FloorToInt(artifactInfo.Attr.PArmor.ToFloat());
            oldInfo.mdf = Mathf.FloorToInt(artifactInfo.Attr.MArmor.ToFloat());

            var List = getTicketsList();
            // The callback's first flag gates everything: when it is false, nothing more happens.
            // When both flags are true, new stats are read from the updated artifact, the board is
            // refreshed and the current dialog is closed before the result dialog opens. When only
            // the first is true, New stays null and the result dialog gets only the old stats.
            artifactInfo.Breach(List, (res1, res2) =>
            {
                if (res1)
                {
                    if (res2)
                    {
                        newInfo = new ArtifactPropInfo();
                        newInfo.lv = artifactInfo.Level.Level;
                        newInfo.hp = Mathf.FloorToInt(artifactInfo.Attr.Life.ToFloat());
                        newInfo.at = Mathf.FloorToInt(artifactInfo.Attr.PAttack.ToFloat());
                        newInfo.mat = Mathf.FloorToInt(artifactInfo.Attr.MAttack.ToFloat());
                        newInfo.df = Mathf.FloorToInt(artifactInfo.Attr.PArmor.ToFloat());
                        newInfo.mdf = Mathf.FloorToInt(artifactInfo.Attr.MArmor.ToFloat());
                        ArtifactBoard.instance.UpdateInfo(artifactInfo);
                        DialogRootController.instance.CloseDialog();
                    }
                    ArtifactResultDialog.Old = oldInfo;
                    ArtifactResultDialog.New = newInfo;
                    DialogRootController.instance.ShowDialog(DialogType.ArtifactResult, false);
                }
            });
        }

        #region Hotfix
#pragma warning disable 1591
		/// <summary>
		/// Static hooks; while one is null, the matching method runs its own body.
		/// </summary>
		private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor = null;
		
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable = null;
		private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_SetData = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Update = null;
		private static XLua.__Gen_Hotfix_Delegate330 __Hotfix0_getTicketsList = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_DoBreach = null;
#pragma warning restore 1591
		#endregion
    }
}
