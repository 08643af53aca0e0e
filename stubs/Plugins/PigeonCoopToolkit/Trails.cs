// Stand-in for PigeonCoopToolkit's Better Trails (Effects.Trails): trails that keep their settings and points; they draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    [Serializable]
    public class PCTrailRendererData
    {
        public Material TrailMaterial;
        public float Lifetime = 1f;
        public AnimationCurve SizeOverLife = new AnimationCurve();
    }

    public abstract class TrailRenderer_Base : MonoBehaviour
    {
        public PCTrailRendererData TrailData = new PCTrailRendererData();
        public bool Emit = true;

        // points laid while emitting: position and the time it was laid
        protected readonly List<KeyValuePair<Vector3, float>> points = new List<KeyValuePair<Vector3, float>>();
        protected Transform clampTo;

        public void ClearSystem(bool emitState)
        {
            points.Clear();
            Emit = emitState;
        }

        public void ClampFirstPointTo(Transform target)
        {
            clampTo = target;
        }

        public void ClearClamp()
        {
            clampTo = null;
        }

        protected virtual void LateUpdate()
        {
            float now = Time.time;
            points.RemoveAll(p => now - p.Value >= TrailData.Lifetime);
            if (Emit)
            {
                Vector3 pos = transform.position;
                if (points.Count == 0 || points[points.Count - 1].Key != pos)
                    points.Add(new KeyValuePair<Vector3, float>(pos, now));
            }
            if (clampTo != null && points.Count > 0)
                points[0] = new KeyValuePair<Vector3, float>(clampTo.position, points[0].Value);
        }
    }

    public class Trail : TrailRenderer_Base
    {
    }

    public class SmokeTrail : TrailRenderer_Base
    {
    }
}
