/*
 * Death effect added by CharacterState.OnDeathEnter: enabling it shakes the camera. For 0.15
 * seconds it then pushes the body 0.4 units per frame along local -Z and disables itself.
 */
using UnityEngine;
using ThinksquirrelSoftware.Utilities;
using XLua;

namespace Game
{
	public class DeathAnimation : MonoBehaviour
	{
		float timer = 0;
		const float time = 0.15f;
		Vector3 speed;
		public CharacterControl character;
		//播放后关闭本脚本
		void OnEnable()
		{
			speed = Vector3.forward * -0.4f;
			Vector3 rotation = new Vector3(0.5f, 0.5f, 0.5f);
			CameraShake.Shake(2,Vector3.one*0.5f,rotation,0.02f,50.0f,0.5f,1,true,null);
		}

		void Update () 
		{
			timer += Time.deltaTime;
			if(timer >= time)
			{
				this.enabled = false;
				return;
			}
			transform.Translate(speed, Space.Self);
		}
	}
}
