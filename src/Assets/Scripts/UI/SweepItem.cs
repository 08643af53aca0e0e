/*
 * Shows one battle of a sweep: a title, animated experience and gold counters, and a grid of
 * dropped item icons. SetData stores the SweepItemData it shares with SweepDialog and arms
 * playback. Update counts time until the data's startTime, then activates goActive once and calls
 * SetDropItem, which tweens both counters up from 0 and spawns the icons with staggered fades.
 */
using UnityEngine;
using System;

namespace UI
{	
	public class SweepItem : MonoBehaviour
	{
		public GameObject goActive;
		
		public UILabel labTitle;
		public UILabel labAddEXP;
		public UILabel labAddIcon;
		
		public Transform dropItemPos;
		public GameObject goNoDropItem;
		
		public float dropTime = 0.2f;
		
		private bool isPlay;
		private float runTime;
        
        public int groupCount = 6;
        public int dropItemGap = 110;
        
        ListItemName item = ListItemName.SweepIconItem;
        SweepItemData data;
        
		void Update ()
		{
			if (isPlay == true && data != null)
			{
				// startTime is read every frame, so lowering it elsewhere shows the row sooner;
				// the goActive check keeps the reveal to one time.
				if (runTime >= data.startTime)
                {
                    if (goActive.activeSelf == false)
                    {
                        goActive.SetActive(true);
                        
                        SetDropItem();
                    }
                }
				else
					runTime += Time.deltaTime;
			}
		}
        
        public void SetData(SweepItemData _data)
        {
            data = _data;
            
            // The index is shifted by one so the first row is numbered 1.
            labTitle.text = "第" + CommonUtil.GetChineseNum(data.index + 1) + "战";
            
            labAddEXP.text = "+0";
            labAddIcon.text = "+0";
            
            isPlay = true;
        }
        
		/// <summary>
		/// Called by name through iTween's onupdate, so renaming it means changing the string in
		/// SetDropItem.
		/// </summary>
		public void PlayerEXPChange(float value)
		{
			labAddEXP.text = "+" + Mathf.FloorToInt(value);
		}
		
		public void PlayerIconChange(float value)
		{
			labAddIcon.text = "+" + Mathf.FloorToInt(value);
		}
		
        private void SetDropItem()
        {
            // exp
            float endValue = (int)data.reward.PlayerExp;
            iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", endValue, "onupdate", "PlayerEXPChange"));
			
			// icon
            float endValue2 = (int)data.reward.GoldReward;
            iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", endValue2, "onupdate", "PlayerIconChange"));
			
			// drop item
            if (data.dicDropItem.Count > 0)
            {
                goNoDropItem.SetActive(false);
                
                UnityEngine.Object obj = MainNGUIController.Instance.LoadMenuAsObject(item.ToString(), ListItemName.None);
                int i = 0;
                foreach (GameClient.RewardItemInfo info in data.dicDropItem)
                {
                    GameObject objItem = Instantiate(obj) as GameObject;
                    objItem.transform.parent = dropItemPos;
                    // Six icons per row, 110 apart on both axes: i = 8 lands at x 220, y -110.
                    objItem.transform.localPosition = 
                        new Vector3(i % groupCount * dropItemGap, -(i / groupCount) * dropItemGap, 0);
                    objItem.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    
                    DropItemIcon icon = objItem.GetComponent<DropItemIcon>();
                    icon.SetItemIconData(info.Data, (int)info.Amount);
                    
                    TweenAlpha tw = objItem.GetComponent<TweenAlpha>();
                    // Each icon fades in 0.2 s after the one before.
                    tw.delay = i * dropTime;
                    tw.enabled = true;
                    
                    i++;
                }
            }
            else
            {
				goNoDropItem.SetActive(true);
            }
            
		}
	}
}
