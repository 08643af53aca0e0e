// Replacement for xLua's runtime: the ObjectTranslator pushes of Unity value types that the generated glue calls.
using System;

namespace XLua
{
    public partial class ObjectTranslator
    {
        public void PushUnityEngineVector2(IntPtr L, UnityEngine.Vector2 val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineVector3(IntPtr L, UnityEngine.Vector3 val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineQuaternion(IntPtr L, UnityEngine.Quaternion val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineColor(IntPtr L, UnityEngine.Color val)
        {
            PushAny(L, val);
        }
    }
}
