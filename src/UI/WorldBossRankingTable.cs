/*
 * Fills the world boss version of the ranking panel from a date, a WorldBossInfo and the
 * leaderboard entries. It shows the boss icon, name and level, the remaining health as a
 * percentage and bar, and the open time span. It also shows the player's own rank and damage and
 * builds the list of PlayerRankingItem rows. info must not be null.
 */
using GameClient;
using UnityEngine;
using System.Collections.Generic;
namespace UI
{
    public class WorldBossRankingTable : MonoBehaviour 
    {

        public AdvenceListContent scrollContent;
        public UISprite sprBoss;
        public UILabel labRankingText;
        public UILabel labRanking;
        public UILabel labMyDamage;
        public UILabel labBossName;
        public UILabel labTotalDamage;
        public UILabel labTime;
        public UILabel labBossLv; 
        public CommonPlayerIcon icon;
        public UIProgressBar bar;
        public void SetData(long date,WorldBossInfo info, List<IPlayerLeader> list)
        {
            sprBoss.atlas = UIData.GetUIAtlas(info.Data.Boss.Icon.Content.AtlasName);
            sprBoss.spriteName = info.Data.Boss.Icon.Content.SpriteName;
            labBossName.text = info.Data.Boss.Name;
            labBossLv.text = "LV" + info.CurrentDamageLevel;
            // The remaining share is DamageToNextLevel divided by Data.Life, computed in double.
            // For example, 2500 of 10000 gives 0.25, which format P shows as 25.00 percent and
            // which is also used as the bar value.
            labTotalDamage.text = "剩余血量：" + ((double)info.DamageToNextLevel/info.Data.Life).ToString("P");
            bar.value = (float)((double)info.DamageToNextLevel / info.Data.Life);
            
			// OpenTime and CloseTime are added to Client.System.WeekStart before conversion, so
			// the line reads as the given date followed by a start and an end clock time.
			labTime.text = date.ToDateTime().ToString("yyyy年M月d日") + (Client.System.WeekStart + info.OpenTime).ToDateTime().ToString(" HH:mm") 
                + "-" + (Client.System.WeekStart + info.CloseTime).ToDateTime().ToString("HH:mm");
            string ranking = string.Empty;

            foreach (IPlayerLeader leader in list)
            {
                if (leader.Player.PlayerID == Client.Me.PlayerID)
                {
                    ranking = leader.RankingIndex.ToString();
                    break;
                }
            }

            icon.SetData(Client.Me);
            if (!string.IsNullOrEmpty(ranking))
            {
                labRankingText.text = "我的排名：";
            }
            else
            {
                // When the player is not in the list, any positive damage is shown as more than
                // list.Count places; otherwise no rank is shown.
                if ((long)info.MyDamage > 0)
                {
                    labRankingText.text = "我的排名：大于" + list.Count + "名";
                }
                else
                {
                    labRankingText.text = "我的排名：暂无";
                }
            }
            
            labRanking.text = ranking;
            // From 100000 upward, damage is shown in units of ten thousand using integer division,
            // so 123456 shows as 12 followed by 万. Below 100000, the raw value is shown.
            labMyDamage.text = "我的伤害：" + ((long)info.MyDamage >= 100000 ? (long)info.MyDamage / 10000 + "万" : info.MyDamage.ToString());

            scrollContent.ClearData();
            scrollContent.item = ListItemName.PlayerRankingItem;
            List<object> ld = new List<object>();
            for (int i = 0; i < list.Count; i++)
            {
                ld.Add(list[i]);
            }
            scrollContent.setData(ld);
        }
    }
}
