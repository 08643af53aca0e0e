/*
 * Drives the melee PVP main screen from Client.Melee. OnEnable fills the bonus labels, the revive
 * counter and yesterday's rank and scores, then fills the field list a moment later. Update
 * rewrites the two bonus labels every frame, while the rank and score labels change only when the
 * GetMeleeState callback runs. Other code refreshes the counter and list through the static
 * instance and UpdateShow.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    /// <summary>
    /// 主界面
    /// </summary>
    public class MeleePVPBoard : MonoBehaviour
    {
        public static MeleePVPBoard instance;

        public AdvenceListContent scrollContent;

        public UILabel labNextBuff;
        public UILabel labNextBuffTime;
        public UILabel labBuffInfo;
        public UILabel labTodayTiems;
        public UILabel labRank;

        public UILabel labYesScore;
        public UILabel labTodayScore;

        public UILabel labGem;
        public UILabel labBuy;
        public GameObject goGem;

        public GameObject goNoRank;

        public UIProgressBar barList;

        private MeleeBonus bonus;

        private void Awake()
        {
            instance = this;
        }

        private void OnEnable()
        {
            SetData();
            // Delays the list fill by 0.01 seconds through the string-named Invoke, so renaming
            // UpdateMeleeList means changing this string too.
            Invoke("UpdateMeleeList", 0.01f);
        }

        private void OnDisable()
        {
            scrollContent.ClearData();
        }

        private void Update()
        {
            // Uses the running bonus if there is one, else the next one, whose fields are then
            // read with no null check.
            bonus = Client.Melee.GetNowBonus();
            if (bonus == null)
            {
                bonus = Client.Melee.GetNextBonus();

                labNextBuff.text = "下次活动积分加成时间";
                // StartTime 20 and EndTime 22 give the day prefix followed by 20:00 - 22:00, so
                // both values are whole hours.
                labNextBuffTime.text = (bonus.IsTomorrow ? "明日" : "今日") + bonus.StartTime.ToString() + ":00 - " + bonus.EndTime.ToString() + ":00";
            }
            else
            {
                labNextBuff.text = "距离积分加成结束时间" ;
                labNextBuffTime.text = CommonUtil.GetDayOrTime((int)bonus.RemainingTime);
            }
        }

        /// <summary>
        /// 刷新列表
        /// </summary>
        private void UpdateMeleeList()
        {
            SetItemListInfo(Client.Melee.GetAllFields());
        }

        private void SetData()
        {
            bonus = Client.Melee.GetNowBonus();
            if (bonus == null)
            {
                bonus = Client.Melee.GetNextBonus();
                
                labNextBuff.text = "下次活动积分加成时间";
                labNextBuffTime.text = (bonus.IsTomorrow ? "明日" : "今日") + bonus.StartTime.ToString() + ":00 - " + bonus.EndTime.ToString() + ":00";
                labBuffInfo.text = "无";
            }
            else
            {
                labNextBuff.text = "距离积分加成结束时间";
                labNextBuffTime.text = CommonUtil.GetDayOrTime((int)bonus.RemainingTime);
                labBuffInfo.text = bonus.BonusRate.ToString() + "%";
            }
            // The rank and score labels are set from Client.Melee inside this callback, whatever
            // isSuccessed holds.
            Client.Melee.GetMeleeState((isSuccessed) => 
            {
                // Ranking 0 means there was no rank yesterday, so the number is blanked and the
                // no-rank marker is shown.
                if (Client.Melee.YesterdayRanking == 0)
                {
                    labRank.text = string.Empty;
                    goNoRank.SetActive(true);
                }
                else
                {
                    labRank.text = Client.Melee.YesterdayRanking.ToString();
                    goNoRank.SetActive(false);
                }
               
                labYesScore.text = Client.Melee.YesterdayHighScore.ToString();
                labTodayScore.text = Client.Melee.TodayHighScore.ToString();

            });
            UpdateInfo();
        }

        private void SetItemListInfo(List<MeleeInfo> _list)
        {
            List<object> tempList = new List<object>();
            // Ends as the index of the last field that has an available hero, or 0 if none has
            // one.
            int showIndex = 0;
            for (int i = 0, max = _list.Count; i < max; i++)
            {
                tempList.Add(_list[i]);
                if (_list[i].GetAvailableHeros().Count > 0)
                {
                    showIndex = i;
                }
            }
            scrollContent.setData(tempList);

            // Once the list reports that it is done, the bar is placed from showIndex.
            scrollContent.OnDone += () =>
            {
                if (showIndex >= 4)
                {
                    // With 10 fields and showIndex 6 the bar goes to (6-3)/(10-4) = 0.5, and
                    // showIndex 9 gives 1.
                    barList.value = (float)(showIndex - 3) / (float)(_list.Count - 4);
                }
                else
                {
                    barList.value = 0;
                }
                
            };
        }

        private void UpdateInfo()
        {
            labTodayTiems.text = Client.Melee.RemainFreeReviveTimes + "/" + Client.Melee.LimitReviveTimes;

            // With no free revives left, the gem cost and the buy caption are shown; otherwise the
            // gem icon is hidden.
            if (Client.Melee.RemainFreeReviveTimes <= 0)
            {
                goGem.SetActive(true);
                labGem.text = Client.Melee.ReviveGemCost.ToString();
                labBuy.text = "购买复活";
            }
            else
            {
                goGem.SetActive(false);
                labBuy.text = "英雄复活";
            }
        }

        /// <summary>
        /// Refreshes only the revive counter and the list, not the bonus or rank labels.
        /// </summary>
        public void UpdateShow()
        {
            UpdateInfo();
            UpdateMeleeList();
        }
    }
}
