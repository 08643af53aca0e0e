/*
 * Shows a single clickable ring at a world position and runs a callback when it is clicked with
 * the mouse on thisLayer or confirmed on the joystick. The static helpers create the ring on first
 * use and reuse it after that.
 */
using UnityEngine;
using System;

namespace Game
{
	public class GuideRing : MonoBehaviour
	{
		public static GuideRing ins;
		public Action clickAciton = null;
        public LayerMask thisLayer;
		// Use this for initialization
		void Awake()
		{
			ins = this;
		}

		// Update is called once per frame
		void Update()
		{
			if (Input.GetMouseButtonDown(0))
			{
				Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(r,1000,(int)thisLayer))
				{
					if(clickAciton!=null)
					{
						clickAciton();
					}
				}
			}

			// The joystick confirm runs the callback without any raycast, wherever the ring is.
			if(Singleton<JoystickInputController.JoystickController>.Ins.IsConfirmDown)
			{
                if (clickAciton != null)
				{
					clickAciton();
				}
			}
		}

		public static void ShowGuideRing(Vector3 pos,Action clickAction)
		{
			if (ins == null)
			{
				GameObjectUtility.LoadAndIns("GuideRing", pos,Quaternion.identity);
			}
			else
			{
				ins.gameObject.SetActive(true);
				ins.transform.position = pos;
			}
            ins.clickAciton = clickAction;
		}

		public static void HideGuideRing()
		{
			ins.gameObject.SetActive(false);
		}
	}

}
