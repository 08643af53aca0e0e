/*
 * A single score box in the limited-hero reward row. SetData binds a reward item, makes the box
 * shake while it can be claimed and picks its sprite. BoxReward claims the reward, shows the
 * GetItem dialog, refreshes any open task dialogs, then stops the shake and updates the sprite.
 */
using UnityEngine;
using GameClient;
namespace UI{
	public class LimitHeroBoxItem : UnityEngine.MonoBehaviour {
		public UILabel txtScore;	        //宝箱积分描述
		public UISprite imgBox;		        //宝箱图片

		public TweenRotation shakeTween;	//晃动

		private LimitHrRewardItem item;

		public void SetData(LimitHrRewardItem item){
			this.item = item;
			// The shake tween runs only while the reward can be claimed.
			if(item.CanGetReward)
			{
				if(!shakeTween.enabled)
					shakeTween.enabled = true;
			}
			else
			{
				if(shakeTween.enabled)
					shakeTween.enabled = false;
			}

			ChangeFlagImg();

			txtScore.text = item.Score.ToString();
		}

		public void BoxReward() {
			// A tap does nothing until SetData has bound an item that can be claimed.
			if(item != null && item.CanGetReward){
				item.GetReward((result, rewardItem) => {
					if(result){
						UIInfo.GetItemDialogTitle = "领取奖励";
						UIInfo.ShowRewardItemInfoList = rewardItem;
						DialogRootController.instance.ShowDialog(DialogType.GetItem, false);

						// Each task dialog is refreshed only if an instance of it exists.
						if(TaskDialog.instance != null)
						{
							TaskDialog.instance.UpdateTaskInfo();
						}

						if(DailyTaskDialog.instance != null)
						{
							DailyTaskDialog.instance.UpdateTaskInfo();
						}
						if(shakeTween.enabled)
							shakeTween.enabled = false;
						ChangeFlagImg();
					}
				});
			}
		}

		void ChangeFlagImg() {
			if(item != null){
				// A Rewarded state shows the open sprite; any other state shows the normal one.
				if(item.State == RewardState.Rewarded){
					imgBox.spriteName = item.SpriteOpen;
				}else {
					imgBox.spriteName = item.SpriteNormal;
				}
			}
		}
	}
}
