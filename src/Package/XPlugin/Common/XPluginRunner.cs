/*
 * Lazily creates one persistent host object and starts coroutines on it for code that has no
 * MonoBehaviour of its own.
 */
using System.Collections;
using UnityEngine;

namespace XPlugin.Common
{
    // XPlugin 内部的协程宿主：常驻的隐藏对象，让非 MonoBehaviour 的管理器在帧循环里等待和回调
    public class XPluginRunner : MonoBehaviour
    {
        private static XPluginRunner ins;

        public static XPluginRunner Ins
        {
            get
            {
                // Unity's null check is also true for a destroyed object, so a destroyed host is
                // recreated on next use.
                if (ins == null)
                {
                    GameObject go = new GameObject("XPluginRunner");
                    // Keeps the host and its running coroutines alive across scene loads.
                    Object.DontDestroyOnLoad(go);
                    ins = go.AddComponent<XPluginRunner>();
                }
                return ins;
            }
        }

        public static Coroutine Run(IEnumerator routine)
        {
            return Ins.StartCoroutine(routine);
        }
    }
}
