/*
 * Plays a character's voice clips by type, either through the character's own AudioSource or
 * through the shared UI voice source. clipInfos is generated by an editor tool and is indexed
 * directly by the enum value.
 */
using UnityEngine;
using HeavyDutyInspector;
using XLua;

namespace Game
{
	[System.Serializable]
	public class CharacterVoiceInfo
	{
		public CharacterVoiceType type;
		public AudioClip clip;
	}

	public class CharacterVoice : CharacterCom 
	{
		[ComplexHeader("这个字段需要用工具生成，勿动!参见 LTH/SetCharacter/AutoSearchVoiceClip",Style.Box,Alignment.Center,ColorEnum.Red,ColorEnum.Gray)]
		public CharacterVoiceInfo[] clipInfos;

		public void PlayVoice(CharacterVoiceType type,bool fromCharacter = true)
		{
			if(clipInfos == null || clipInfos.Length == 0) 
			{
				DebugLogExtensionMethods.LogWarning( this.gameObject," audio clips is null");
				return;
			}
			// Looks up by array position, not by each entry's type field, so entry order must
			// match CharacterVoiceType; a value beyond the array length throws
			// IndexOutOfRangeException.
			var clip = this.clipInfos[(int)type].clip;
			if(clip != null)
			{
				if(fromCharacter)
				{
					// Requires an AudioSource on the same object.
					this.GetComponent<AudioSource>().PlayOneShot(clip);
				}
				else
				{
					UICharacterAudioSource.Play(clip);
				}
			}
			else
			{
				DebugLogExtensionMethods.Log(this.gameObject, " have no such audio clip: " + type.ToString());
			}
		}	
	}
}
