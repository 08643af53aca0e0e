/*
 * Plays the team-up sound and fills before and after labels for team level, current stamina, max
 * stamina and max hero level each time the dialog is enabled. The values come from the old and new
 * level snapshots in UIInfo, so both must be set before the dialog is shown.
 */
using UnityEngine;

namespace UI
{
    public class TeamUpDialog : MonoBehaviour
    {
    	public UILabel labTeamLevelBefore,labTeamLevelAfter,labNowStaminaBefore,labNowStaminaAfter;
    	public UILabel labMaxStaminaBefore,labMaxStaminaAfter,labMaxHeroLevelBefore,labMaxHeroLevelAfter;	

    	public TeamUpDialog()
    	{	

    	}

    	private void OnEnable()
    	{
    	    AudioController.Instance.SetAudio(AudioName.Audio_Team_Up, false, AudioState.Play);
    		labTeamLevelBefore.text= UIInfo.PlayerOldLevel.Level.ToString();
    		labTeamLevelAfter.text= UIInfo.PlayerNewLevel.Level.ToString();
    		labNowStaminaBefore.text= UIInfo.PlayerOldLevel.NowStamina.ToString();
    		labNowStaminaAfter.text= UIInfo.PlayerNewLevel.NowStamina.ToString();
    		labMaxStaminaBefore.text= UIInfo.PlayerOldLevel.MaxStamina.ToString();
    		labMaxStaminaAfter.text= UIInfo.PlayerNewLevel.MaxStamina.ToString();
    		labMaxHeroLevelBefore.text= UIInfo.PlayerOldLevel.MaxHeroLevel.ToString();
    		labMaxHeroLevelAfter.text= UIInfo.PlayerNewLevel.MaxHeroLevel.ToString();
    	}
    }
}
