/*
 * Level info panel that rebuilds on every enable from UIInfo.BattleLevel. It shows the sweep
 * ticket count, a cleared player slot, the team section only for campaign levels, enemy icons and
 * the drop list. Disabling clears the drop list. Awake stores a static instance. BuyCountButton
 * handles elite resets: it ignores non-campaign levels, reports a locked feature, then branches on
 * the reset state and asks for gem confirmation before calling ResetElite.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 关卡信息界面：关卡敌人与掉落、扫荡券数量、精英关购买次数、公会副本中占用关卡的玩家
    /// </summary>
    public class GameLevelInfoDialog : MonoBehaviour
    {
        public static GameLevelInfoDialog instance;

        public UILabel labSweepTicket;                  // 扫荡券数量
        public GuildBattlePlayerItem playerInfo;        // 正在准备/战斗的其他玩家
        public UITable tableEnemys;                     // 关卡敌人头像
        public AdvenceListContent scrollContent;        // 关卡掉落
        public GameObject goTeam;                       // 战役队伍（英雄、调整阵容），仅普通/精英战役

        private void Awake()
        {
            instance = this;
        }

        private void OnEnable()
        {
            UpdateSweepTicket();
            playerInfo.SetData(null, CampaignPrepareState.None);
            // An exact type comparison, so only levels whose runtime type is CampaignInfo itself
            // show the team section.
            goTeam.SetActive(UIInfo.BattleLevel.GetType() == typeof(CampaignInfo));
            // The cast throws InvalidCastException if BattleLevel is not a MapInfo.
            MapData data = ((MapInfo)UIInfo.BattleLevel).Data;
            SetEnemyList(data.GetDisplayEnemyTeam());
            // The drops are copied into a List<object> because setData takes plain objects.
            List<object> itemList = new List<object>();
            foreach (var item in data.GetDisplayDropItems())
            {
                itemList.Add(item);
            }
            scrollContent.setData(itemList);
        }

        private void OnDisable()
        {
            scrollContent.ClearData();
        }

        //刷新敌人头像，按下头像显示敌人信息
        private void SetEnemyList(List<EnemyDef> _list)
        {
            // For each enemy, GetNewItemObj yields an icon under the table from canUseList or the
            // prefab and sets its data. UnActiveUnuseItem then deals with whatever remains in
            // canUseList.
            List<EnemyItemIcon> canUseList = UITools.GetCanUseItemList<EnemyItemIcon>(tableEnemys.gameObject);
            GameObject prefab = MainNGUIController.Instance.LoadMenuAsObject(null, ListItemName.EnemyItemIcon) as GameObject;
            foreach (var enemy in _list)
            {
                UITools.GetNewItemObj(canUseList, tableEnemys.gameObject, prefab).SetEnemyIconData(enemy);
            }
            UITools.UnActiveUnuseItem(canUseList);
            // Asks the NGUI table to lay out its children again on its next update.
            tableEnemys.repositionNow = true;
        }

        /// <summary>
        /// 刷新扫荡券数量
        /// </summary>
        public void UpdateSweepTicket()
        {
            // A missing ticket item shows "0". The amount is cast to int, which drops any
            // fraction.
            labSweepTicket.text = Client.Me.SweepTicket == null ? "0" : ((int)Client.Me.SweepTicket.Amount).ToString();
        }

        /// <summary>
        /// 购买精英关挑战次数
        /// </summary>
        public void BuyCountButton()
        {
            CampaignInfo info = UIInfo.BattleLevel as CampaignInfo;
            if (info == null)
            {
                return;
            }
            if (!info.GetResetEliteFunc().Unlocked)
            {
                DialogRootController.instance.ShowTipDialog("该功能尚未开启");
                return;
            }
            switch (info.GetResetEliteState())
            {
                case ResetEliteState.CanReset:
                    // TodayResetElite + 1 names the coming reset, so with no resets yet today it
                    // shows the first.
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "这是您今天第" + (info.TodayResetElite + 1) + "次重置该关卡。\n" +
                        "是否要支付 " + info.ResetEliteGemCost + " 钻石重置挑战次数？",
                        () =>
                        {
                            // The confirm dialog closes before the request. Only success shows a
                            // tip; failure shows nothing here.
                            DialogRootController.instance.CloseDialog();
                            info.ResetElite((isSuccessed) =>
                            {
                                if (isSuccessed)
                                {
                                    DialogRootController.instance.ShowTipDialog("重置成功");
                                }
                            });
                        }, null, 2, "确 定", "取 消");
                    break;
                case ResetEliteState.HasRemainPlayTimes:
                    DialogRootController.instance.ShowTipDialog("挑战次数有剩余，无需重置");
                    break;
                case ResetEliteState.Limited:
                    DialogRootController.instance.ShowTipDialog("达到重置次数上限，提升VIP等级增加重置次数");
                    break;
                case ResetEliteState.NoGem:
                    // Lack of gems is reported through the shared UIInfo tip. Other reset states
                    // not listed fall through with no message.
                    UIInfo.ShowNoGemTip();
                    break;
            }
        }
    }
}
