/*
 * Fills the skill detail dialog from UIInfo.ShowSkillInfo when it is enabled and clears that
 * shared value when it is disabled. The set button is enabled under the same rules that
 * SetMainSkillButton checks.
 */
using UnityEngine;

namespace UI
{
	public class SetMainSkillDialog : MonoBehaviour
	{
		public UISprite sprIcon;
		public UILabel labName;
		public UILabel labLevel;
		public UILabel labType;
		public UILabel labCD;
		public UILabel labClass;
		public UILabel labDescribe;
		public UIProgressBar barDesc;
		public CommonButton butSet;
		
		//当前技能数据
		private GameClient.SkillInfo  info;
		
		void OnEnable ()
		{
			SetData (UIInfo.ShowSkillInfo);
		}

		void OnDisable ()
		{
			// Once cleared, a later open needs ShowSkillInfo set again; with null, SetData leaves
			// the old labels in place.
			UIInfo.ShowSkillInfo = null;
		}

		void SetData (GameClient.SkillInfo _info)
		{
			if (_info != null)
			{
				info = _info;
				sprIcon.atlas = UIData.GetUIAtlas (info.Data.Icon.AtlasName);
				sprIcon.spriteName = info.Data.Icon.SpriteName;
				labName.text = info.Data.Name;
				if(!info.Unlocked || !info.Hero.IsUnlocked)
				{
					labName.text += " [c]" + UIData.StrColorRed + "（未解锁）" + UIData.StrColorEnd + "[/c]";
				}
				labLevel.text = "Lv." + info.Level;
				labDescribe.text = info.GetDescription ();
				barDesc.value = 0;
				// Needs an unlocked hero and an active skill; a locked skill turns the button off
				// again further down.
				butSet.IsEnable = info.Hero.IsUnlocked &&  info.Data.Initiative;
				if(info.Data.Initiative)
				{
					labType.text = "主动";
				}
				else
				{
					labType.text = "被动";
				}
				if(!info.Unlocked)
				{
					butSet.IsEnable = false;
				}
				// One decimal place, e.g. 2.5 s.
				labCD.text = info.CDTime.ToString("0.0") + "秒";
				// Physical is checked first, so a skill with both earnings above zero shows as
				// physical; with neither, it shows none.
				if((float)info.Data.PEarnings > 0)
				{
					labClass.text = "物理";
					labClass.color = new Color32(111, 191, 34, 255);
				}
				else if ((float)info.Data.MEarnings > 0)
				{
					labClass.text = "魔法";
					labClass.color = new Color32(34, 178, 253, 255);
				}
				else
				{
					labClass.text = "无";
					labClass.color = new Color32(156, 52, 42, 255);
				}
			}
		}
	}
}
