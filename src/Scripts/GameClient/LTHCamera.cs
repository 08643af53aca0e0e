/*
 * Third-person follow camera that, on each LateUpdate, eases its rotation and position toward a
 * point behind and above its target character. In game mode the aim point is the target pushed
 * forward by forwardDis, and both forwardDis and the distance dis move toward idle or attack
 * values depending on the character's state. In tutorial mode fixed angles, distances and an
 * optional other target or point are used instead. SetTarget and SetAngleY change what is followed
 * and, unless lerp is true, snap the camera at once.
 */
using UnityEngine;
using HeavyDutyInspector;

namespace Game
{
	public class LTHCamera : MonoBehaviour
	{
		public static LTHCamera instance;

		public bool tutorialMode = false;

		[HideConditional("tutorialMode", true)]
		public float tutorialForwardDis = 0;

		[HideConditional("tutorialMode", true)]
		public bool tutorialLookAtTarget;
		[HideConditional("tutorialMode", true)]
		public Vector3 tutorialTargetPos;
		[HideConditional("tutorialMode", true)]
		public Transform tutorialTarget;

		[HideConditional("tutorialMode", true)]
		public float tutorialDistance;
		[Range(0f, 90f)]
		public float tutorialAngleX;
		[HideConditional("tutorialMode", true)]
		public float tutorialAngleY;

		[HideConditional("tutorialMode", true)]
		public float tutorialDisLerp = 20;
		[HideConditional("tutorialMode", true)]
		public float tutorialAngleLerp = 3;
		[ComplexHeader("以下为游戏模式参数",Style.Box,Alignment.Center,ColorEnum.Blue,ColorEnum.Black)]
		public CharacterCom targetCharacter;
		public Transform target;
        public bool lookAtForward = true;
        public float idleForwadDis = 0;
		public float attackForwadDis = 3;
		public float forwardLerp = 0.03f;
		public float idleStateDistance = 14;
		public float attackStateDistance = 17;
		public float cameraRotLerp = 3;
		public float height;      //buffer与目标物体的上下距离
        public float AngleX;

        private float AngleY;
		private float originHeight;
		private float dis;
		private float forwardDis;

		private Vector3 rot;
		private Transform thisTran;

		[System.NonSerialized]
		public Camera Cam;

		void Awake()
		{
			Cam = GetComponent<Camera>();
			instance = this;
			thisTran = transform;
			// dis and forwardDis start at their idle values, so the first frames ease from there.
			dis = idleStateDistance;
			forwardDis = idleForwadDis;
            thisTran.SetLocalEulerAngleZ(0);
		}

		void Start()
		{
			if(CameraStartPos.Ins!=null)
			{
                transform.position = CameraStartPos.Ins.transform.position;
                transform.rotation = CameraStartPos.Ins.transform.rotation;
			}
		}

        public void SetAngleY(float y, bool lerp = false)
        {
            AngleY = y;
            if (!lerp)
            {
                transform.SetEulerAngleY(y);
            }
        }

		public void SetTarget(CharacterCom targetCharacter,bool lerp = false)
		{
			this.targetCharacter = targetCharacter;
			target = targetCharacter.transform;

            if (!lerp)
            {
                // Snap position: from the point idleForwadDis ahead of the target, go up by height
                // and then back along the camera's current view direction by idleStateDistance.
                // The rotation itself is left unchanged.
                Vector3 tmp = target.position + target.forward * idleForwadDis;
                Vector3 dir = transform.rotation * -Vector3.forward;
                Vector3 destination = tmp + new Vector3(0, height, 0) + dir * idleStateDistance; //中心点高度
                transform.position = destination;
            }
		}

        public void LateUpdate()
        {
            // Nothing moves while there is no target or the character is dead, so the camera stays
            // where it was.
            if (target == null || targetCharacter == null || !targetCharacter.characterHealth.isAlive)
                return;

            SeeThrough.CheckBlockings(transform, targetCharacter);
            
            Vector3 tmp = thisTran.position; //跟随者位置

            rot = thisTran.eulerAngles;


            Vector3 tmpTargetPos;
            if (tutorialMode)
            {
                rot = new Vector3(tutorialAngleX, tutorialAngleY, 0);
                // Mathf.Lerp clamps its factor to 1, so with the default tutorialDisLerp of 20,
                // dis and forwardDis jump straight to their tutorial values. The tutorialAngleLerp
                // default of 3 does the same for the rotation.
                dis = Mathf.Lerp(dis, tutorialDistance, tutorialDisLerp);
                forwardDis = Mathf.Lerp(forwardDis, tutorialForwardDis, tutorialDisLerp);
                if (tutorialTarget == null)
                {
                    // The tutorial target falls back to the followed transform and keeps it
                    // afterwards.
                    tutorialTarget = target;
                }
                if (tutorialLookAtTarget)
                {
                    tmpTargetPos = tutorialTarget.position;
                    if (lookAtForward)
                    {
                        tmpTargetPos += tutorialTarget.forward * forwardDis;
                    }
                }
                else tmpTargetPos = tutorialTargetPos;

                thisTran.rotation = Quaternion.Lerp(thisTran.rotation, Quaternion.Euler(rot), tutorialAngleLerp);

            }
            else
            {
                rot = new Vector3(AngleX, AngleY, 0);
                if (targetCharacter.characterState.IsCurrentState(CharacterFSM.State.Idle))
                {
                    // This factor applies per frame, not per second: going from 14 toward 17 gives
                    // 14.6, then 15.08.
                    dis = Mathf.Lerp(dis, idleStateDistance, 0.2f);
                    forwardDis = Mathf.Lerp(forwardDis, idleForwadDis, 20 * Time.deltaTime);
                }
                else
                {
                    dis = Mathf.Lerp(dis, attackStateDistance, 0.2f);
                    forwardDis = Mathf.Lerp(forwardDis, attackForwadDis, 20 * Time.deltaTime);
                }
                
                tmpTargetPos = target.position;
                if (lookAtForward)
                {
                    tmpTargetPos += target.forward * forwardDis;
                }
      
                #region 旋转
                thisTran.rotation = Quaternion.Lerp(thisTran.rotation, Quaternion.Euler(rot), cameraRotLerp * Time.deltaTime);
                #endregion
            }
            
            Vector3 dir = thisTran.rotation * -Vector3.forward;
            // Same layout as the snap in SetTarget, but it uses the eased dis and the camera's
            // rotation after this frame's turn.
            tmp = tmpTargetPos + new Vector3(0, height, 0) + dir * dis;   //中心点高度


            // The factor applies per second: with the default 0.03 at 60 frames per second, each
            // frame moves 0.0005 of the remaining gap.
            thisTran.position = Vector3.Lerp(thisTran.position, tmp, forwardLerp * Time.deltaTime);
        
        }
	}

}
