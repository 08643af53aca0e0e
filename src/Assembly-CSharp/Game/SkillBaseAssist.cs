/*
 * Base for skill helpers; in the editor, fills an empty skillBase from this GameObject.
 */
using UnityEngine;

namespace Game
{
	public class SkillBaseAssist : MonoBehaviour
	{
		public SkillBase skillBase;

		protected void OnValidate()
		{
			if (skillBase == null)
			{
				skillBase = GetComponent<SkillBase>();
			}
		}
	}
}
