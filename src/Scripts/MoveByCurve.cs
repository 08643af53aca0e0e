/*
 * Offsets the object from a captured local position by three curves, each multiplied by its own
 * scale. Without loop, the curves are sampled at elapsed time divided by time, so they run from 0
 * to 1 over the duration. With loop, they are sampled at raw seconds. The first Update after
 * enabling re-captures the start position and skips moving. Disabling puts the object back at that
 * position when resetWhenDisable is set.
 */
using UnityEngine;
using HeavyDutyInspector;
namespace Game
{
	public class MoveByCurve : MonoBehaviour
	{
		public AnimationCurve offsetX;
		public AnimationCurve offsetY;
		public AnimationCurve offsetZ;
		public float scaleX;
		public float scaleY;
		public float scaleZ;
		public bool loop;

		[HideConditional("loop", false)]
		public float time = 1;
		public Space space = Space.Self;
		public Transform InheritRotFrom;
		[Comment("↑↑↑ It's usable only if space is World ↑↑↑")]
		public bool resetWhenDisable = true;
		public bool showToolkit;
		private float timer = 0;
		Vector3 originPos;
		Vector3 oriDst;
		void OnDisable()
		{
			if (resetWhenDisable)
			{
				transform.localPosition = originPos;
			}
			CanUpdate = false;
		}
		bool CanUpdate = false;
		void OnEnable()
		{
			originPos = transform.localPosition;
			timer = 0;
		}

		void Update()
		{
			// Re-running OnEnable here means the origin is the position the object has on its
			// first updated frame.
			if (!CanUpdate) { OnEnable(); CanUpdate = true; return; }
			Vector3 offset = new Vector3();
			float progress = 0;
			timer += Time.deltaTime;
			if (loop)
			{
				progress = timer;
			}
			else
			{
				progress = timer / time;
			}
			offset.x = (offsetX.Evaluate(progress) * scaleX);
			offset.y = (offsetY.Evaluate(progress) * scaleY);
			offset.z = (offsetZ.Evaluate(progress) * scaleZ);
			if (space == Space.World && InheritRotFrom)
			{
				// The offset is rotated by the other transform's local rotation, not its world
				// rotation.
				offset = InheritRotFrom.localRotation * offset;
			}
			// The object returns to the origin before each translate, so offsets never build up
			// from frame to frame.
			transform.localPosition = originPos;
			transform.Translate(offset, space);
		}

		/// <summary>
		/// The scales become the world-space gap from the current position to targetPos; a curve
		/// value of 1 on an axis covers that axis's full gap.
		/// </summary>
		public void SetTargetPosition(Vector3 targetPos)
		{
			var t = targetPos - transform.position;
			scaleX = t.x;scaleY = t.y; scaleZ = t.z;
		}
	}
}
