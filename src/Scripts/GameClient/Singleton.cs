/*
 * Holds one static instance for each component type T: Awake registers the object most recently
 * awakened, Ins falls back to a scene search when nothing is registered, and OnDestroy clears the
 * registration only when it still points at this object.
 */
using UnityEngine;

/// <summary>
/// 场景中只有一个的组件：Awake 时登记自己，Ins 取登记的实例（未登记时在场景中查找）
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T ins;

    public static T Ins
    {
        get
        {
            if (ins == null)
            {
                ins = FindObjectOfType<T>();
            }
            return ins;
        }
    }

    protected virtual void Awake()
    {
        ins = this as T;
    }

    protected virtual void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }
}
