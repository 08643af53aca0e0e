/*
 * Button in the guild options dialog that passes buttonValue to GuildOptionDialog's SetJoinType or
 * SetJoinLevel, depending on buttonType. A click applies one step. Holding the button repeats the
 * step after 0.5 s at changeSpeed steps per second, which with the default of 10 is every 0.1 s,
 * until release.
 */
using GameClient;
using UnityEngine;

namespace UI
{
	public class GuildOptionLRButton : MonoBehaviour
	{
		public enum ButtonType
		{
			ChangePolicy,
			ChangeLevel
		}

		public ButtonType buttonType;

		public int buttonValue = 1;

		private float changeSpeed = 10f;

		private void OnClick()
		{
			this.ChangeButton();
		}

		private void OnPress(bool isButtonDown)
		{
			if (isButtonDown)
			{
				base.InvokeRepeating("ChangeButton", 0.5f, 1f / this.changeSpeed);
			}
			else
			{
				base.CancelInvoke("ChangeButton");
			}
		}

		private void ChangeButton()
		{
			GuildOptionLRButton.ButtonType buttonType = this.buttonType;
			if (buttonType != GuildOptionLRButton.ButtonType.ChangeLevel)
			{
				if (buttonType == GuildOptionLRButton.ButtonType.ChangePolicy)
				{
					GuildOptionDialog.instance.SetJoinType(this.buttonValue);
				}
			}
			else
			{
				GuildOptionDialog.instance.SetJoinLevel(this.buttonValue);
			}
		}
	}
}
