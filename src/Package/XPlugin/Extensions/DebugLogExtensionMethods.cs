/*
 * Wraps Debug.Log, LogWarning and LogError so each message is prefixed with the object's name in
 * brackets and the object is passed as the log context.
 */
using UnityEngine;

// XPlugin 的日志扩展：带上对象名输出（全局命名空间，所有脚本可用）
public static class DebugLogExtensionMethods
{
    public static void Log(this Object obj, object message)
    {
        // Unity's null comparison also catches destroyed objects, which print as [null].
        Debug.Log("[" + (obj == null ? "null" : obj.name) + "] " + message, obj);
    }

    public static void LogWarning(this Object obj, object message)
    {
        Debug.LogWarning("[" + (obj == null ? "null" : obj.name) + "] " + message, obj);
    }

    public static void LogError(this Object obj, object message)
    {
        Debug.LogError("[" + (obj == null ? "null" : obj.name) + "] " + message, obj);
    }
}
