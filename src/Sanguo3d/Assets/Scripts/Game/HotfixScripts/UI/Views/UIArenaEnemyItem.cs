/*
 * One opponent slot on the arena board. SetData with an enemy shows its icon, ranking and battle
 * power and enables clicking; SetData with null shows the empty background and disables the
 * collider. A click opens the team info dialog for the stored enemy. FightPrepare checks the enter
 * state and then blocks with a tip, offers a ticket through ArenaBoard.instance, or hands the
 * enemy to the fight prepare menu.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class ArenaEnemyItem : MonoBehaviour
    {
        public GameObject goActive;         // 对手按钮界面
        public GameObject goBackGround;     // 无对手的空界面
        public BoxCollider colButton;
        public UILabel labRanking;          // 排名
        public UILabel labBattlePower;      // 战斗力  
        public CommonPlayerIcon icon;       // 头像
        /// <summary>
        /// Kept from the last non-null SetData; a null call does not clear it, it only disables the
        /// collider.
        /// </summary>
        private ArenaEnemy info;
        void OnClick()
        {
            UIInfo.ShowTeamInfo = info;
            DialogRootController.instance.ShowDialog(DialogType.TeamInfo, false);
        }
        public void SetData(ArenaEnemy _info)
        {
            if (_info != null)
            {
                info = _info;
                goActive.SetActive(true);
                goBackGround.SetActive(false);
                colButton.enabled = true;
                icon.SetData(_info);
                labRanking.text = info.Ranking.ToString();
                labBattlePower.text = info.Team.TotalBattlePoint.ToString();
            }
            else
            {
                goActive.SetActive(false);
                goBackGround.SetActive(true);
                colButton.enabled = false;
            }

        }

        // 挑战
        public void FightPrepare()
        {
            ArenaEnterState state = GameClient.Client.Arena.GetArenaEnterState();
            // InCD, Limited and BuyTicketLimited return early; any other state falls through to
            // fight preparation.
            switch (state)
            {
                case ArenaEnterState.InCD:                              // CD中的状态
                    DialogRootController.instance.ShowTipDialog("战斗CD未结束，您当前不能参加挑战");
                    return;
                case ArenaEnterState.Limited:                           // 挑战次数到达上限（需要买门票）
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "挑战次数已用完，是否购买竞技场门票？",
                        () => { DialogRootController.instance.CloseDialog(); ArenaBoard.instance.BuyTicket(); }, null, 2, "确 定", "取 消");
                    return;
                case ArenaEnterState.BuyTicketLimited:                  // 门票已达到当天购买上限
                    DialogRootController.instance.ShowTipDialog("挑战次数已达上限");
                    return;
            }
            // Both UIInfo fields are set before ShowMenu so the menu can read them when it opens.
            UIInfo.FightClass = FightPrepareClass.ArenaBattle;
            UIInfo.EnemyInfo = info;
            MenuRootController.instance.ShowMenu(MenuType.FightPrepare, false, 1);
        }
    }
}
