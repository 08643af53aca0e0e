/*
 * Plays a footstep sound and shakes the camera when a footstep callback arrives, but only while
 * the character is in the matching state: Run for OnFootStep and Skill for OnFootStepInSkill.
 */
using UnityEngine;

namespace Game
{
	/// <summary>
	/// 重摄像机抖动
	/// </summary>
	public class FootStepShakeCamera : MonoBehaviour
	{
		public CharacterState characterState;

		public AudioClip footStepAudio;
		public float volume = 1;

		public int numberOfShakes = 3;
		public Vector3 shakeAmount = new Vector3(0.2f, 0.2f, 0.2f);
		public Vector3 rotationAmount = new Vector3(0f, 0f, 0f);
		public float distance = 0.25f;
		public float speed = 50f;
		public float decay = 0.2f;

		/// <summary>
		/// Raises the validate event.
		/// </summary>
		void OnValidate()
		{
			// Unity calls OnValidate in the editor when the component loads or a value changes, so
			// the reference is filled from the same object without manual setup.
			if (characterState == null)
			{
				characterState = GetComponent<CharacterState>();
			}
		}

		void OnFootStep()
		{
			if (this.characterState.IsCurrentState(CharacterFSM.State.Run))
			{
				// A missing clip skips the sound, but the camera still shakes.
				if (footStepAudio)
				{
					GetComponent<AudioSource>().PlayOneShot(footStepAudio, volume);
				}

				ThinksquirrelSoftware.Utilities.CameraShake.Shake(numberOfShakes, shakeAmount, rotationAmount, distance, speed, decay, 1f, true, null);
			}
		}

		void OnFootStepInSkill()
		{
			if (this.characterState.IsCurrentState(CharacterFSM.State.Skill))
			{
				if (footStepAudio)
				{
					GetComponent<AudioSource>().PlayOneShot(footStepAudio, volume);
				}

				// Both callbacks use the same shake settings; only the state check differs.
				ThinksquirrelSoftware.Utilities.CameraShake.Shake(numberOfShakes, shakeAmount, rotationAmount, distance, speed, decay, 1f, true, null);
			}
		}
	}
}
