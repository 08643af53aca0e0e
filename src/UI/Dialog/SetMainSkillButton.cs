/*
 * Sets the skill in UIInfo.ShowSkillInfo as the main skill. Only active skills qualify, and both
 * the skill and its hero must be unlocked. After the request, the dialog closes whatever the
 * result, and the character board refreshes only on success.
 */
using UnityEngine;

namespace UI
{
	public class SetMainSkillButton : MonoBehaviour
	{
		void OnClick ()
		{
			if(UIInfo.ShowSkillInfo.Data.Initiative)
			{
				if(UIInfo.ShowSkillInfo.Unlocked && UIInfo.ShowSkillInfo.Hero.IsUnlocked)
				{
					UIInfo.ShowSkillInfo.SetAsMainSkill (ret => 
					{
						if (ret)
						{
							CharacterBoard.instance.DataUpdate();
						}
						DialogRootController.instance.CloseDialog ();
					});
				}
				else
				{
					DialogRootController.instance.ShowTipDialog("该技能尚未解锁");
				}
			}
			else
			{
				DialogRootController.instance.ShowTipDialog("被动技能无法设置为默认辅助技能");
			}
		}
	}
}
