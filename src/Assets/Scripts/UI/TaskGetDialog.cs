/*
 * Shows the rewards of a finished task as up to three rows: experience, one currency and one item.
 * On enable it takes the task from UIInfo.ShowTaskInfo and the rewards from
 * UIInfo.ShowTaskRewardList. It hides every row with alpha 0, fills and reveals one row per reward
 * kind, then stacks the visible rows centred vertically and sizes the dark background to fit.
 * Update re-centres every row horizontally each frame from its width.
 */
using GameClient;
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
	public class TaskGetDialog : MonoBehaviour
	{
		public UILabel labTitle;
        public UILabel labExp;
        public UILabel labCoin;
        public UILabel labItem;

        public UISprite sprCoinIcon;

        public UISprite sprDarkBK;

        public UIWidget[] widReward;  // 0：exp, 1：coin, 2：item
        public CommonItemIcon rewardsItem;

        private int lineGap = 10;
        private int darkBKGap = 20;
        
		void OnEnable()
		{
            SetDialogData(UIInfo.ShowTaskInfo.Data);
		}
		
		private void SetDialogData(TaskData _data)
		{
			if (_data == null)
				return;
			
			labTitle.text = "完成任务：" + _data.Name;



            // Alpha doubles as the visibility flag that the layout loops below test.
            for (int i = 0; i < widReward.Length; i++)
            {
                widReward[i].alpha = 0;
            }
            
            List<RewardItemInfo> rewardList = UIInfo.ShowTaskRewardList;
            if (rewardList.Count > 0)
            {
                foreach (RewardItemInfo reward in rewardList)
                {
                    if (reward != null)
                    {
                        // Each kind has one row, so a later reward of the same kind overwrites the
                        // earlier one's text and icon.
                        if (reward.Data.ItemType == ItemType.RewardPlayerExp)
                        {
                            widReward[0].alpha = 1;
                            labExp.text = "x" + reward.Amount.ToString();
                        }
                        else if (reward.Data.ItemType == ItemType.Gold || reward.Data.ItemType == ItemType.Gem || reward.Data.ItemType == ItemType.ArenaCoin)
                        {
                            widReward[1].alpha = 1;
                            sprCoinIcon.spriteName = UIData.GetIconName(reward.Data.ItemType);
                            labCoin.text = "x" + reward.Amount.ToString();
                        }
                        else
                        {
                            widReward[2].alpha = 1;
                            rewardsItem.SetItemIconData(reward.Data);
                            labItem.text = reward.Data.Name + "x" + reward.Amount.ToString();
                        }
                    }
                }
            }
            
            // Visible rows add their height plus 10, then one trailing gap is removed: rows of 40
            // and 60 give 40+10+60+10-10 = 110.
            int totleHeight = 0;

            for (int i = 0; i < widReward.Length; i++)
            {         
                if (widReward[i].alpha != 0)
                {
                    totleHeight += widReward[i].height + lineGap;
                }             
            }
            totleHeight -= lineGap;

            // Rows go downward from half the total: with 110, the first row's centre is 55-20 =
            // 35, posy drops to 5, and the second's centre is 5-30 = -25.
            int posy = totleHeight / 2;

            for (int i = 0; i < widReward.Length; i++)
            {
                if (widReward[i].alpha != 0)
                {
                    widReward[i].transform.SetLocalPositionY(posy - widReward[i].height / 2);
                    posy -= widReward[i].height + lineGap;
                }                
            }

            // Adds 20 above and below, e.g. 110 + 40 = 150.
            sprDarkBK.height = totleHeight + darkBKGap * 2;
		}
		
        void Update()
        {
            
            for (int i = 0; i < widReward.Length; i++)
            {
                widReward[i].transform.SetLocalPositionX(-(widReward[i].width / 2));
            }
        }
	}
}
