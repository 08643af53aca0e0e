/*
 * Shows the guild boss panel: a 3D boss model rendered to a texture, a damage-level bar,
 * countdowns, revive state, the rank list and the buff list. The static Show opens the menu after
 * a refresh, and OnEnable then fills the panel through RefreshData and SetData. Game events re-run
 * parts of that fill while the panel is active. Update drives the countdowns and the bar animation
 * every frame. The static BossInfo is shared state that other UI, such as the rule dialog, reads
 * after this panel has set it.
 */
using UnityEngine;
using GameClient;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

namespace UI
{
    public class GuildBossBoard : MonoBehaviour
    {
        #region Unity变量
        public UITexture imgBoss;
        public UILabel labName;
        public UILabel labHP;
        public UILabel labDamage;
        public UILabel labHistory;
        public UILabel labTime;
        public UILabel labTimeTitle;
        public UILabel labRewardLv;
        public UILabel labRelifeTime;
        public UILabel labRelifeCost;
        public UILabel labButtonText;
        public UILabel labMyDamage;
        public UILabel labMyRank;
        public UILabel labMyRankTitle;
        public UILabel labPrestige;
        public GameObject goBuyButton;
        public GameObject goNewRecord;

        public Camera camBoss;
        public Transform posBoss;

        public UIProgressBar bar;
        public AdvenceListContent rankList;
        public AdvenceListContent buffList;

        /// <summary>
        /// Caches boss model instances by prefab name, so reopening the panel or showing the same
        /// boss again reactivates an existing model instead of creating a new one.
        /// </summary>
        public Dictionary<string, Game.CharacterUIShow> bossList = new Dictionary<string, Game.CharacterUIShow>();
        #endregion

        #region 参数
        /// <summary>
        /// The displayed damage level; its whole part is the level and its fractional part is how
        /// far the boss has been damaged through that level. CheckBar eases it toward targetLv.
        /// </summary>
        private float nowLv = 1;
        private float targetLv = 1;
        private float barSpeed;
        private float barTime = 0.1f;
        private Game.CharacterUIShow showBoss;
        /// <summary>
        /// Static and shared across instances: it is set by Show, SetData and BuyBossFieldButton,
        /// and read by GuildBossRuleDialog for reward data.
        /// </summary>
        public static GuildBossInfo BossInfo;
        private GuildBossData data;
        #endregion

        #region 面板调用接口
        //打开活动面板
        public static void Show()
        {
            //打开面板前刷新一次进度，且不显示菊花
            Client.GuildBoss.Refresh((ret) =>
            {
                // If the refresh fails the menu is never opened.
                if (ret)
                {
                    BossInfo = Client.GuildBoss.GetCurrentField();
                    if (BossInfo != null)
                    {
                        // An existing field must be entered before the menu opens. With no field,
                        // the menu opens directly and SetData falls back to a default boss.
                        BossInfo.Enter((re) =>
                        {
                            if (re)
                            {
                                MenuRootController.instance.ShowMenu(MenuType.GuildBoss, false, 1);
                            }
                        });
                    }
                    else
                    {
                        MenuRootController.instance.ShowMenu(MenuType.GuildBoss, false, 1);
                    }
                }
            });
        }
        #endregion

        #region Unity internal methods

        void Start()
        {
            // The texture is sized to imgBoss with a 24-bit depth buffer so camBoss can draw the
            // boss model into the UI texture.
            RenderTexture rt = new RenderTexture(imgBoss.width, imgBoss.height, 24, RenderTextureFormat.Default);
            imgBoss.mainTexture = rt;
            camBoss.targetTexture = rt;
        }

        void OnEnable()
        {
            // Fills the panel once before subscribing, so the first display does not wait for an
            // event.
            RefreshData();

            Client.EventMgr.AddListener(EventEnum.Game_GuildBoss_Update, RefreshData);
            Client.EventMgr.AddListener(EventEnum.Game_GuildBoss_OnDamageChange, SetTopData);
            Client.EventMgr.AddListener(EventEnum.Game_GuildBoss_OnRankingChange, SetRanking);
            Client.EventMgr.AddListener(EventEnum.Game_GuildBoss_OnLeaderChange, RefreshRankList);
            Client.EventMgr.AddListener(EventEnum.Game_GuildBoss_GemRevive, SetRelifeData);

            MainNGUIController.Instance.OnBack += OnMenuBack;
        }

        void OnDisable()
        {
            if (showBoss != null)
            {
                showBoss.gameObject.SetActive(false);
                showBoss = null;
            }

            // Each handler added in OnEnable is removed here with the same delegate, so a disabled
            // panel gets no further updates.
            Client.EventMgr.RemoveListener(EventEnum.Game_GuildBoss_Update, RefreshData);
            Client.EventMgr.RemoveListener(EventEnum.Game_GuildBoss_OnDamageChange, SetTopData);
            Client.EventMgr.RemoveListener(EventEnum.Game_GuildBoss_OnRankingChange, SetRanking);
            Client.EventMgr.RemoveListener(EventEnum.Game_GuildBoss_OnLeaderChange, RefreshRankList);
            Client.EventMgr.RemoveListener(EventEnum.Game_GuildBoss_GemRevive, SetRelifeData);

            MainNGUIController.Instance.OnBack -= OnMenuBack;
        }

        #endregion

        #region 界面其他事件
        private void RefreshData()
        {
            if (Client.Me.Guild != null)
            {
                SetData(Client.GuildBoss.GetCurrentField());
            }
            else
            {
                // Invoke looks the method up by name, so the string must stay equal to BackToMain.
                // The navigation runs shortly after this call rather than inside it.
                Invoke("BackToMain", 0.01f);
            }
        }

        private void BackToMain()
        {
            MainNGUIController.Instance.BackTo(MenuType.Main);
            DialogRootController.instance.ShowTipDialog("你已不在公会中");
        }

        void Update()
        {
            // While a field is open, the timer counts down to closing and the buy button is
            // hidden. Otherwise it counts down to the next allowed summon and the buy button is
            // shown.
            if (BossInfo != null && BossInfo.IsOpening)
            {
                if (BossInfo.TimeBeforeClose > 0)
                {
                    labTimeTitle.text = "剩余时间：";
                    labTime.text = CommonUtil.GetSingleTime(BossInfo.TimeBeforeClose);
                }
                else
                {
                    labTimeTitle.text = "Boss未召唤";
                    labTime.text = string.Empty;
                }
                SetRelifeData(BossInfo);
                // The activeSelf checks keep SetActive from being called every frame when nothing
                // changes.
                if (goBuyButton.activeSelf)
                {
                    goBuyButton.SetActive(false);
                }
            }
            else
            {
                if (Client.GuildBoss.TimeBeforeBuy > 0)
                {
                    labTimeTitle.text = "下次召唤：";
                    labTime.text = CommonUtil.GetSingleTime(Client.GuildBoss.TimeBeforeBuy);
                }
                else
                {
                    labTimeTitle.text = "Boss未召唤";
                    labTime.text = string.Empty;
                }

                if (!goBuyButton.activeSelf)
                {
                    goBuyButton.SetActive(true);
                }
            }
            CheckBar();
            if (Client.Me.Guild != null)
            {
                labPrestige.text = Client.Me.Guild.Prestige.ToString();
            }
        }

        private void SetData(GameClient.GuildBossInfo _info)
        {
            BossInfo = _info;
            // With no current field, the first non-null boss data entry is wrapped in a new
            // GuildBossInfo, so the panel still shows a boss to summon.
            if (_info == null)
            {
                data = null;
                List<GuildBossData> list = Client.GuildBoss.GetGuildBossDataList();
                foreach (var item in list)
                {
                    if (item != null)
                    {
                        data = item;
                        break;
                    }
                }
                BossInfo = new GuildBossInfo(data);
            }
            else
            {
                data = BossInfo.Data;
            }

            // The model is looked up by prefab name. A new instance is parented under posBoss with
            // its local transform reset, so the render camera sees it in a fixed spot.
            if (bossList.ContainsKey(data.Boss.Prefab))
            {
                showBoss = bossList[data.Boss.Prefab];
                showBoss.gameObject.SetActive(true);
            }
            else
            {
                showBoss = Game.UIInterface.ShowUIHero(data.Boss.Prefab);
                showBoss.transform.SetParent(posBoss);
                showBoss.transform.localPosition = Vector3.zero;
                showBoss.transform.localScale = Vector3.one;
                showBoss.transform.localEulerAngles = Vector2.zero;
                bossList.Add(data.Boss.Prefab, showBoss);
            }
            labName.text = data.Boss.Name;
            labHistory.text = data.HistoryDamage.ToString();
            labRelifeCost.text = BossInfo.GemReviveCost.ToString();
            labRewardLv.text = "x" + BossInfo.CurrentDamageLevel;

            // These calls read the BossInfo assigned above, so they must come after it.
            SetTopData();

            SetBuffList();

            SetRankList();

            SetRelifeData(BossInfo);
        }

        public void EnterGuildBossButton()
        {
            if (BossInfo != null && BossInfo.IsOpening)
            {
                // While the revive countdown is positive the button acts as a gem revive, which
                // matches the label that SetRelifeData shows.
                if (BossInfo.TeamReviveCD > 0)//重新挑战
                {
                    // Gems are checked before the confirm dialog, so a player without enough gems
                    // gets a tip and no dialog.
                    if (Client.Me.Gem.Amount >= BossInfo.GemReviveCost)
                    {
                        DialogRootController.instance.ShowDialog(DialogType.Notice, "是否花费" + BossInfo.GemReviveCost + "钻石立即复活？", () =>
                        {
                            BossInfo.GemRevive((ret) =>
                            {
                                DialogRootController.instance.CloseDialog();
                                if (ret)
                                {
                                    DialogRootController.instance.ShowTipDialog("复活成功");
                                }
                                else
                                {
                                    DialogRootController.instance.ShowTipDialog("复活失败");
                                }
                            });
                        }, null, 2, "确 定", "取 消");
                        
                    }
                    else
                    {
                        DialogRootController.instance.ShowTipDialog("您的钻石不足！");
                    }
                }
                else if (Client.GuildBoss.Team == null || Client.GuildBoss.Team.ActualCount <= 0)
                {
                    DialogRootController.instance.ShowTipDialog("请先设置出战队伍哦！");
                }
                else if (Client.GuildBoss.Team.HasWorkingHero)
                {
                    DialogRootController.instance.ShowTipDialog("队伍中含有被雇佣英雄，请重新选择");
                }
                else
                {
                    BossInfo.StartGame(null);
                    // 声音
                    AudioController.Instance.SetAudio(AudioName.Audio_Start_Fight, false, AudioState.Play);
                }
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("公会BOSS尚未召唤");
            }
        }
        //主界面动画
        public void ShowGuildBossAnimation()
        {
            if (showBoss != null)
            {
                // The integer Range(0, 2) returns 0 or 1, so the death and idle animations each
                // play about half the time.
                if (UnityEngine.Random.Range(0, 2) > 0)
                {
                    showBoss.PlayDeathAnim();
                }
                else
                {
                    showBoss.PlayIdleAnim(1);
                }
            }
        }
        //召唤Boss
        public void BuyBossFieldButton()
        {
            if (Client.GuildBoss.TimeBeforeBuy > 0)
            {
                DialogRootController.instance.ShowTipDialog("公会BOSS" + CommonUtil.GetSingleTime(Client.GuildBoss.TimeBeforeBuy) + "之后才可召唤哦");
            }
            else
            {
                // Only the duty check is made here. Any other failure state comes back from
                // BuyBossField and is shown through GuildCallBackMsg.
                GuildOperationState state = Client.GuildBoss.BuyBossState;
                if (state == GuildOperationState.RequireHigherDuty)
                {
                    GuildCallBackMsg.ShowCallBack(state);
                }
                else
                {
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "是否花费" + Client.GuildBoss.BuyBossCost + "声望召唤公会BOSS？", () =>
                    {
                        DialogRootController.instance.CloseDialog();
                        // Summons the boss from the data shown on the panel. On success the new
                        // field is fetched and entered before RefreshData redraws the panel.
                        Client.GuildBoss.BuyBossField(data.Boss.ID, (result) =>
                        {
                            if (result == GuildOperationState.OK)
                            {
                                DialogRootController.instance.ShowTipDialog("成功召唤公会BOSS，快召唤小伙伴们一起挑战公会BOSS吧！");
                                BossInfo = Client.GuildBoss.GetCurrentField();
                                if (BossInfo != null)
                                {
                                    BossInfo.Enter((re) =>
                                    {
                                        if (re)
                                        {
                                            RefreshData();
                                        }
                                    });
                                }
                                else
                                {
                                    RefreshData();
                                }
                            }
                            else
                            {
                                GuildCallBackMsg.ShowCallBack(result);
                            }
                        });
                    }, null, 2, "确 定", "取 消");
                }
            }
        }

        //转动伤害比例
        private void CheckBar()
        {
            // Mathf.SmoothDamp eases nowLv toward targetLv over about 0.1 seconds and keeps its
            // velocity in barSpeed. Within 0.01 of the target it snaps, so the easing stops.
            if (targetLv != nowLv)
            {
                nowLv = Mathf.SmoothDamp(nowLv, targetLv, ref barSpeed, barTime);

                if (Mathf.Abs(nowLv - targetLv) < 0.01f)
                {
                    nowLv = targetLv;
                }
            }
			// The bar shows 1 minus the fractional part of the level. For level 3.25 the bar reads
			// 0.75, and when nowLv crosses a whole number the bar goes from near 0 back to 1.
			if(bar.value != 1-(nowLv - (int)nowLv)){
				bar.value = 1-(nowLv - (int)nowLv);
			}

            if (BossInfo != null)
            {
                labDamage.text = "总伤害：" + BossInfo.TotalDamage;
                goNewRecord.SetActive((long)BossInfo.TotalDamage > BossInfo.Data.HistoryDamage);
            }
        }

        #endregion
        #region UI事件

        /// <summary>
        /// Adapts RefreshData to the event listener signature.
        /// </summary>
        private void RefreshData(EventEnum e, params object[] obj)
        {
            RefreshData();
        }

        //刷新伤害
        private void SetTopData(EventEnum e = EventEnum.None, params object[] obj)
        {
            labRewardLv.text = "x" + BossInfo.CurrentDamageLevel;
            // For example, level 3 with 250 damage this level and Life 1000 gives a target of
            // 3.25, which CheckBar then animates toward.
            targetLv = BossInfo.CurrentDamageLevel + ((float)BossInfo.DamageSinceThisLevel / (float)BossInfo.Data.Life);
            // Remaining health is the damage still needed for the next level divided by Life, with
            // the "P" format. For example, 750 over 1000 prints as a 75.00 percent value in the
            // current culture's style.
            labHP.text = "剩余血量：" + ((double)BossInfo.DamageToNextLevel / (double)BossInfo.Data.Life).ToString("P");
            labDamage.text = "总伤害：" + BossInfo.TotalDamage;
            goNewRecord.SetActive((long)BossInfo.TotalDamage > BossInfo.Data.HistoryDamage);
        }

        //刷新当前伤害排名
        private void SetRanking(EventEnum e, params object[] obj)
        {
            // A ranking of zero or less counts as unranked.
            if (BossInfo.Ranking > 0)
            {
                labMyRankTitle.text = "我的排名：";
                labMyRank.text = BossInfo.Ranking.ToString();
            }
            else
            {
                labMyRankTitle.text = "我的排名：暂无";
                labMyRank.text = string.Empty;
            }
        }

        private void SetRelifeData(EventEnum e, params object[] obj)
        {
            SetRelifeData(BossInfo);
        }    

        //返回面板时刷新buff
        private void OnMenuBack(MainNGUIType last, MainNGUIType now)
        {
            if (now.menu == MenuType.GuildBoss)
            {
                RefreshBuffList();
            }
        }
        //刷新复活
        private void SetRelifeData(GuildBossInfo _info)
        {
            // Alpha 0 hides the countdown and cost labels without deactivating them. The button
            // caption switches between revive and start challenge to match EnterGuildBossButton.
            if (_info.TeamReviveCD > 0)
            {
                labRelifeTime.alpha = 1;
                labRelifeTime.text = _info.TeamReviveCD.ToString();
                labRelifeCost.alpha = 1;
                labRelifeCost.text = _info.GemReviveCost.ToString();
                labButtonText.text = "立即复活";
            }
            else
            {
                labRelifeTime.alpha = 0;
                labRelifeCost.alpha = 0;
                labButtonText.text = "开始挑战";
            }
        }

        public void SetRankList()
        {
            // Runs when the leaderboard arrives. The player's own entry, if listed, fills the rank
            // and damage labels, and every entry is passed to the list as an object.
            Client.GuildBoss.GetLeaderBoard((ret, list) =>
            {
                bool haveMe = false;
                List<object> show = new List<object>();
                foreach (var item in list)
                {
                    if (item.Player.IsMe)
                    {
                        haveMe = true;
                        labMyRankTitle.text = "我的排名：";
                        labMyRank.text = item.RankingIndex.ToString();
                        labMyDamage.text = item.RankingText;
                    }
                    show.Add(item);
                }
                // Resets the player's labels when the player is not on the board, so values from
                // an earlier board do not stay.
                if (!haveMe)
                {
                    labMyRank.text = string.Empty;
                    labMyRankTitle.text = "我的排名：暂无";
                    labMyDamage.text = "总伤害：0 ";
                }
                rankList.setData(show);
            });
        }

        void RefreshRankList(EventEnum e, params object[] obj)
        {
            SetRankList();
        }

        //用来设置buff的
        public void SetBuffList()
        {
            
            // The buffs are copied into a List<object> because setData takes objects.
            List<BossBuff> list = Client.GuildBoss.GetBuffList();
            List<object> show = new List<object>();
            foreach (var item in list)
            {
                show.Add(item);
            }
            buffList.setData(show);
        }

        /// <summary>
        /// Only redraws the existing items and does not fetch the buff list again. OnMenuBack calls
        /// it when this menu is shown again.
        /// </summary>
        void RefreshBuffList()
        {
            buffList.RefreshItemData();
        }


        #endregion
    }
}
