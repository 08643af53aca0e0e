/*
 * Shows one occupied mine's owner, defending heroes and rob figures, and gives its two buttons one
 * pair of actions for the player's own mine and another pair for someone else's. SetData stores
 * the mine in the shared info field and then fills buttons, owner, rob tip and status line in that
 * order, each step reading info. UpdateTipText arms isUpdateTime for a protected mine so that
 * Update redraws the protection countdown every frame. LeftBtnClick and RightBtnClick route by
 * IsMyMine to private handlers, which recheck the mine state before opening the fight-prepare menu
 * or a confirmation dialog.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class MineInfoDialog : MineEmptyInfoDialog
    {
        // 领主信息
        public CommonPlayerIcon playerIcon;

        // 队伍信息
        public CommonHeroIcon[] teamHeros;

        // 区域
        public UILabel txtServer;

        // 军团
        public UILabel txtGuildName;

        // 阵容战力
        public UILabel txtPower;

        // 抢夺次数
        public UILabel txtRobCount;

        // 已抢夺次数提示（正常占领时不显示）
        public UILabel txtRobTip;

        // 右按钮
        public CommonButton btnRight;
        // 左按钮提示
        public UILabel btnLeftTip;
        // 右按钮提示
        public UILabel btnRightTip;
        // 剩余次数提示
        public UILabel txtRemainTimes;

        // 按钮提示
        private string[] btnTipStr = { "抢 夺", "占 领", "丢 弃", "调整阵容" };
        // 是否需要更新时间提示
        private bool isUpdateTime = false;

        /// <summary>
        /// info must be assigned first because every later step reads it. UpdateTipText runs last,
        /// so the countdown flag reflects the new mine.
        /// </summary>
        protected override void SetData(GameClient.MineInfo info)
        {
            this.info = info;

            // The mine's static details go to the inherited mineData view before the
            // owner-specific parts are filled.
            this.mineData.SetData(info.Data);

            SetButton();

            SetPlayers();
            
            SetRobTip();

            UpdateTipText();
        }

        /// <summary>
        /// Does work only while isUpdateTime is set. When RemainSafeTime reaches zero or below, it
        /// clears the flag and hides the label, so the countdown stops until SetData or
        /// UpdateTipText runs again.
        /// </summary>
        private void Update()
        {
            if (info != null && isUpdateTime)
            {
				long remainTime = info.RemainSafeTime;

				if (remainTime <= 0)
				{
					isUpdateTime = false;
					txtRemainTimes.gameObject.SetActive(false);
				}
				else
				{
                    txtRemainTimes.text = "剩余保护时间：" + CommonUtil.GetFullFormatTime(remainTime);
				}
            }
        }

        /// <summary>
        /// 设置按钮情况
        /// </summary>
        private void SetButton()
        {
            // 被占领且不是自己的矿 文字变化
            if (info.IsOccupied && !info.IsMyMine)
            {
                // Labels 0 and 1 are used only when another player holds the mine. Every other
                // case takes labels 2 and 3.
                btnLeftTip.text = btnTipStr[0];
                btnRightTip.text = btnTipStr[1];
            }
            else
            {
                btnLeftTip.text = btnTipStr[2];
                btnRightTip.text = btnTipStr[3];
            }

            UpdateButtonEnable();
        }

        /// <summary>
        /// 更新按钮灰化情况
        /// </summary>
        private void UpdateButtonEnable()
        {
            // 不是自己的矿，可以进攻和占领
            if (!info.IsMyMine)
            {
                // 剩余次数大于0，且不在保护时间内的矿不灰
                btnLeft.IsEnable = Client.Mine.RemainAttackTimes > 0 && !info.InSafeTime && !info.IsLocked;
                // Each button checks its own daily counter, and the mine must be neither protected
                // nor locked. For example, with RemainAttackTimes 2 and RemainOccupyTimes 0, only
                // the left button is enabled.
                btnRight.IsEnable = Client.Mine.RemainOccupyTimes > 0 && !info.InSafeTime && !info.IsLocked;
            }
            // 是自己的矿，可以丢弃或者调整阵容
            else
            {
                // For the player's own mine, both buttons are enabled with no counter or state
                // checks.
                btnLeft.IsEnable = true;
                btnRight.IsEnable = true;
            }
        }

        /// <summary>
        /// 更新剩余时间或者提示
        /// </summary>
        protected void UpdateTipText()
        {
            // The flag is reset first, so a mine outside its protection window does not keep the
            // countdown running.
            isUpdateTime = false;

            // Protection is checked before the other states, and in that case the label text is
            // left for Update to fill.
            if (info.InSafeTime)
            {
                isUpdateTime = true;
            }
            else if (info.IsLocked)
            {
                txtRemainTimes.text = "该矿正在被抢夺，请稍后再来";
            }
            else if (info.IsMyMine)
            {
                txtRemainTimes.text = "占领新的矿之前需要丢弃这个矿";
            }

            // The label's visibility follows isUpdateTime, and SetActive is called only when the
            // state actually changes.
            if (txtRemainTimes.gameObject.activeSelf != isUpdateTime)
            {
                txtRemainTimes.gameObject.SetActive(isUpdateTime);
            }
        }

        private void SetRobTip()
        {
            // The rob tip and expected profit are set only for a mine held by another player.
            // Otherwise only the tip is hidden.
            if (info.IsOccupied && !info.IsMyMine)
            {
                txtRobTip.gameObject.SetActive(true);
                // The count sits between the UIData dark-green colour markers. For example,
                // RobCount 3 shows a coloured 3 between the prefix and the "次" suffix.
                txtRobTip.text = "已被抢夺" + UIData.StrColorDarkGreen + info.RobCount + UIData.StrColorEnd + "次";
                txtRobCount.text = info.ExpectRobProfit.ToString();
            }
            else
            {
                txtRobTip.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 设置领主信息
        /// </summary>
        private void SetPlayers()
        {
            // Owner labels and heroes are filled only when the mine is occupied. Otherwise they
            // are left as they were.
            if (info.IsOccupied)
            {
                playerIcon.SetData(info.CurrentOwner);
                txtServer.text = info.CurrentOwner.ServerName;
                // With no guild, the label shows the "not joined" text followed by the guild
                // feature's display name.
                txtGuildName.text = info.CurrentOwner.Guild == null ? "未加入" + Client.Guild.GetFunc().DisplayName : info.CurrentOwner.Guild.Name;
                txtPower.text = info.CurrentOwner.Team.TotalBattlePoint.ToString();

                SetHeros();
            }
        }

        /// <summary>
        /// 设置英雄信息
        /// </summary>
        private void SetHeros()
        {
            // All slots are hidden first, so any slot without a matching hero stays hidden instead
            // of keeping an earlier mine's hero.
            for (int i = 0; i < teamHeros.Length; i++)
            {
                teamHeros[i].gameObject.SetActive(false);
            }
            int len = teamHeros.Length;
            for (int i = 0; i < len; i++)
            {
                // Slot i shows hero i only if the team exists, has more than i entries, and entry
                // i is non-null. For example, with 5 slots and 3 heroes, slots 3 and 4 stay
                // hidden.
                if (info.CurrentOwner.Team != null && i < info.CurrentOwner.Team.Heros.Count
                    && info.CurrentOwner.Team.Heros[i] != null)
                {
                    teamHeros[i].gameObject.SetActive(true);
                    teamHeros[i].SetData(info.CurrentOwner.Team.Heros[i]);
                }
            }
        }

        /// <summary>
        /// 左按钮点击
        /// </summary>
        public void LeftBtnClick()
        {
            // 自己的矿
            if (info.IsMyMine)
            {
                // 丢弃
                this.BtnAbandon();
            }
            // 不是自己的矿
            else
            {
                // 攻击
                this.BtnAttack();
            }
        }

        /// <summary>
        /// 右按钮点击
        /// </summary>
        public void RightBtnClick()
        {
            // 自己的矿
            if (info.IsMyMine)
            {
                // 调整阵容
                this.BtnChangeTeam();
            }
            // 不是自己的矿
            else
            {
                // 占领
                this.BtnOccupy();
            }
        }

        /// <summary>
        /// 攻击（左按钮）
        /// </summary>
        private void BtnAttack()
        {
			MineMapData mapdata = null; 
			// If no map entry exists, mapdata stays null and the attack stops after logging an
			// error.
			Client.Mine.MineMapDatas.TryGetValue(info.ID,out mapdata);
			if(mapdata == null)
			{
				UnityEngine.Debug.LogError("MineMapData 数据错误");
				return ;
			}

			// The mine's Page0 selects the level band. A result of -1 from either lookup counts as
			// no valid band.
			int requireLevelMin = Client.Mine.GetRequireLevelMin(mapdata.Page0);
			int requireLevelMax = Client.Mine.GetRequireLevelMax(mapdata.Page0);

			int level = (int)Client.Me.Level.Level;
			// This level check comes before the state checks, so an out-of-range player gets the
			// redirect tip even on a locked or protected mine. For example, a 30-50 band rejects a
			// level 55 player, who is pointed to the page for their level, written as a Chinese
			// numeral.
			if(requireLevelMin == -1 || requireLevelMax == -1 || requireLevelMin > level || requireLevelMax < level)
			{
				int recordPage = Client.Mine.GetRequireMinePage(level);
				DialogRootController.instance.ShowTipDialog("当前等级无法进入该矿洞， 请选择" + CommonUtil.GetChineseNum(recordPage)+"级矿场或者黑市矿场");
				return ;
			}

            // Returns silently under the same conditions that disable the button, in case a click
            // arrives anyway.
            if (info.IsMyMine || info.IsLocked || info.InSafeTime)
            {
                return;
            }

            if (Client.Mine.RemainAttackTimes > 0)
            {
				// OperationType and FightClass are set before the menu opens, so the fight-prepare
				// screen starts an attack on this mine.
				info.OperationType = MineOperationType.Attack;
                UIInfo.FightClass = FightPrepareClass.Mine;
                MenuRootController.instance.ShowMenu(MenuType.FightPrepare, false, 1);
            }
            else
            {
                // With no attacks left, confirming the notice opens the VIP info page.
                DialogRootController.instance.ShowDialog(DialogType.Notice, "今日攻打次数已用完，是否查看VIP？",
                    () => { UIInfo.ShowVIPInfo(0); },
                    null,
                    2, "确 定", "取 消");
            }
        }

        /// <summary>
        /// 丢弃（左按钮）
        /// </summary>
        private void BtnAbandon()
        {
            if (info.IsMyMine)
            {
                // Confirming calls CloseDialog once before the abandon request and once more when
                // the callback reports success.
                DialogRootController.instance.ShowDialog(DialogType.Notice, "将丢弃现有的矿场并领取收益，是否继续？",
                    () => {
                        DialogRootController.instance.CloseDialog();
                        info.Abandon((b) =>
                        {
                            if (b)
                            {
                                DialogRootController.instance.CloseDialog();
                            }
                        });
                    },
                    null,
                    2, "确 定", "取 消");
            }
        }

        /// <summary>
        /// 调整阵容（右按钮）
        /// </summary>
        private void BtnChangeTeam()
        {
            if (info.IsMyMine)
            {
                // MineDefence makes the fight-prepare screen work on this mine's defending team
                // instead of an attack.
                UIInfo.FightClass = FightPrepareClass.MineDefence;
                MenuRootController.instance.ShowMenu(MenuType.FightPrepare, false, 1);
            }
        }
    }
}
