/*
 * Each time the rules panel is enabled, fills it with the hourly output of each mine and the level
 * band of each page from Client.Mine.
 */
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class MineRuleDialog : UnityEngine.MonoBehaviour
    {
        public UILabel[] outputTips;

        // 需求等级
        public UILabel[] requireLevel;


        void OnEnable()
        {
            this.SetData();
        }

        void SetData()
        {
            List<GameClient.MineData> list = Client.Mine.MineDataList;

            for (int i = 0; i < outputTips.Length && i < list.Count; i++)
            {
                // The cast binds before the multiplication, so any fraction of OutPut is dropped
                // before scaling by 60.
                outputTips[i].text = (int)list[i].OutPut * 60 + "/小时";
            }

			for (int i = Client.Mine.MinePageMin; i <= Client.Mine.MinePageMax; i++)
            {
				int min = Client.Mine.GetRequireLevelMin(i);
				int max = Client.Mine.GetRequireLevelMax(i);
                // Pages start at 1 while the label array starts at 0, so page i fills slot i-1.
                this.requireLevel[i - 1].text = string.Format("{0}-{1} 级", min, max);
            }
        }


    }
}
