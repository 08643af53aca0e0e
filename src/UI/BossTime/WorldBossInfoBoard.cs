/*
 * Live status panel during a world boss fight. On enable it fills the labels from
 * UIInfo.ShowWorldBossInfo, subscribes to boss events, registers RefreshRankDamage with the update
 * timer under 5, and hooks the menu back event; OnDisable removes each of these, so the two lists
 * must stay paired. Update refreshes the countdown and revive controls every frame and eases the
 * damage-level bar toward its target. Each event routes back into the same setters SetData uses.
 */
using UnityEngine;
using GameClient;
using System.Collections.Generic;
using System;

namespace UI
{
    public class WorldBossInfoBoard : MonoBehaviour
    {
        public UILabel labTime;

        public UILabel labBossName;

        public UILabel labRewardLv;

        public UILabel labNextLv;

        public UILabel labMyDamage;

        public UILabel labMyRank;

        public UILabel labMyTimes;

        public UILabel labRelifeTime;

        public UILabel labRelifeCost;

        public UILabel labButtonText;

        public CommonPlayerIcon myIcon;

        public UIProgressBar bar;

        public AdvenceListContent rankList;

        public AdvenceListContent buffList;

        public WorldBossInfo info;

        /// <summary>
        /// Displayed level as a float, e.g. 3.4 means level 3 with 40% of that level's life dealt;
        /// CheckBar eases it toward targetLv.
        /// </summary>
        private float nowLv = 1;

        private float targetLv = 1;

        /// <summary>
        /// Velocity that SmoothDamp carries between frames; barTime is the approximate time to
        /// reach the target.
        /// </summary>
        private float barSpeed;

        private float barTime = 0.1f;

        private void OnEnable()
        {
            SetData(UIInfo.ShowWorldBossInfo);

            Client.EventMgr.AddListener(EventEnum.Game_WorldBoss_Update, RefreshData);
            Client.EventMgr.AddListener(EventEnum.Game_WorldBoss_OnDamageChange, SetTopData);
            Client.EventMgr.AddListener(EventEnum.Game_WorldBoss_OnRankingChange, SetRanking);
            Client.EventMgr.AddListener(EventEnum.Game_WorldBoss_OnLeaderChange, RefreshRankList);
            Client.EventMgr.AddListener(EventEnum.Game_WorldBoss_GemRevive, SetRelifeData);
            Client.Timer.AddUpdateTimer(5, RefreshRankDamage);

            MainNGUIController.Instance.OnBack += OnMenuBack;
        }

        private void OnDisable()
        {
            Client.EventMgr.RemoveListener(EventEnum.Game_WorldBoss_Update, RefreshData);
            Client.EventMgr.RemoveListener(EventEnum.Game_WorldBoss_OnDamageChange, SetTopData);
            Client.EventMgr.RemoveListener(EventEnum.Game_WorldBoss_OnRankingChange, SetRanking);
            Client.EventMgr.RemoveListener(EventEnum.Game_WorldBoss_OnLeaderChange, RefreshRankList);
            Client.EventMgr.RemoveListener(EventEnum.Game_WorldBoss_GemRevive, SetRelifeData);
            Client.Timer.RemoveUpdateTimer(5, RefreshRankDamage);

            MainNGUIController.Instance.OnBack -= OnMenuBack;
        }

        private void Update()
        {
            SetTime();
            CheckBar();
        }

        private void SetData(WorldBossInfo _info)
        {
            if (_info == null)
            {
                return;
            }

            info = _info;

            myIcon.SetData(Client.Me);

            if (info.MyDamage > 0)
            {
                // Damage is shown divided by 1000 with a k+ suffix; zero or less shows plain 0.
                labMyDamage.text = (info.MyDamage / 1000) + " k+";
            }
            else
            {
                labMyDamage.text = "0";
            }
            // A ranking of zero or less means not yet ranked and shows placeholder text.
            labMyRank.text = (info.Ranking > 0) ? info.Ranking.ToString() : "暂无";
            labMyTimes.text = info.PlayedTimes.ToString();    
            labRelifeCost.text = info.GemReviveCost.ToString();

            labBossName.text = info.Data.Boss.Name;
            labRewardLv.text = "Lv " + info.CurrentDamageLevel;

            SetRankList(info);

            SetTopData();
            SetBuffList(Client.WorldBoss.GetBuffList());
        }

        private void SetTime()
        {
            // Revive controls refresh here every frame, not only when the revive event fires.
            labTime.text = CommonUtil.GetSimpleFormatTime(info.TimeBeforeClose);
            SetRelifeData(info);
        }

        private void CheckBar()
        {
            if (targetLv != nowLv)
            {
                // When within 0.01 of the target the value snaps to it, so the inequality check
                // above stops further updates.
                nowLv = Mathf.SmoothDamp(nowLv, targetLv, ref barSpeed, barTime);

                if (Mathf.Abs(nowLv - targetLv) < 0.01f)
                {
                    nowLv = targetLv;
                }
                // The bar shows what is left of the current level: fractional part 0.4 gives a
                // value of 0.6.
                bar.value = 1 - (nowLv - (int)nowLv);
            }
        }

        private void RefreshData(EventEnum e, object[] obj)
        {
            SetData(UIInfo.ShowWorldBossInfo);
        }

        private void SetTopData(EventEnum e = EventEnum.None, object[] obj = null)
        {
            // Target is the current level plus the fraction of one level's life already dealt; the
            // divisor is cast to float so it isn't truncated, e.g. level 3 with 2,000 of 10,000
            // gives 3.2.
            targetLv = info.CurrentDamageLevel + (float)(info.DamageSinceThisLevel / (float)info.Data.Life);
            // Remaining damage over one level's life, formatted as a percentage, e.g. 8,000 of
            // 10,000 shows about 80%.
            labNextLv.text = "当前级别血量剩余：" + ((double)info.DamageToNextLevel / (double)info.Data.Life).ToString("P");
        }

        private void SetRanking(EventEnum e, object[] obj)
        {
            labMyRank.text = info.Ranking.ToString();
        }

        private void SetRelifeData(EventEnum e, object[] obj)
        {
            SetRelifeData(info);
        }

        private void OnMenuBack(MainNGUIType last, MainNGUIType now)
        {
            // Buff items refresh when navigation returns to this menu, so counts changed elsewhere
            // show up.
            if (now.menu == MenuType.WorldBossInfo)
            {
                RefreshBuffList();
            }
        }

        /// <summary>
        /// 设置复活数据
        /// </summary>
        /// <param name="_info"></param>
        private void SetRelifeData(WorldBossInfo _info)
        {
            // A positive team revive cooldown shows the wait and gem cost and switches the button
            // to instant revive; otherwise both labels are hidden through alpha and the button
            // offers to start the fight.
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

        private void SetRankList(WorldBossInfo _info)
        {
            // The list is rebuilt inside the callback, after the leader update finishes; entries
            // are copied into a List<object> because setData takes objects.
            info.UpdateLeader((ret) =>
            {
                List<BossLeaderPlayer> playerList = _info.Leader;
                List<object> list = new List<object>();
                foreach (BossLeaderPlayer leader in playerList)
                {
                    list.Add(leader);
                }
                rankList.setData(list);
            });
        }

        private void RefreshRankList(EventEnum e, object[] obj)
        {
            SetRankList(info);
        }

        private void RefreshRankDamage()
        {
            if (info == null)
            {
                return;
            }
            // Same rebuild as SetRankList, but after a damage-only update triggered by the timer.
            info.UpdateLeaderDamage((ret) =>
            {
                try
                {
                    List<BossLeaderPlayer> playerList = info.Leader;
                    List<object> list = new List<object>();
                    foreach (BossLeaderPlayer leader in playerList)
                    {
                        list.Add(leader);
                    }
                    rankList.setData(list);
                }
                catch (Exception exception)
                {
                    // The exception is logged and then rethrown, so the failure still propagates
                    // to the caller of the callback.
                    Debug.LogError("回调回来的时候面板都没了。。。");
                    Debug.LogException(exception);
                    throw;
                }
                
            });
        }

        private void SetBuffList(List<BossBuff> _list)
        {
            List<object> list = new List<object>();
            // Copied into a List<object> for setData, as with the rank list.
            foreach (BossBuff leader in _list)
            {
                list.Add(leader);
            }
            buffList.setData(list);
        }

        private void RefreshBuffList()
        {
            buffList.RefreshItemData();
        }
    }
}
