using UnityEngine;

// XPlugin 的 Transform 扩展：单独设置坐标分量（全局命名空间，所有脚本可用）
public static class TransformExtensions
{
    public static void SetLocalPositionX(this Transform t, float x)
    {
        Vector3 p = t.localPosition;
        p.x = x;
        t.localPosition = p;
    }

    public static void SetLocalPositionY(this Transform t, float y)
    {
        Vector3 p = t.localPosition;
        p.y = y;
        t.localPosition = p;
    }

    public static void SetLocalPositionZ(this Transform t, float z)
    {
        Vector3 p = t.localPosition;
        p.z = z;
        t.localPosition = p;
    }

    public static void SetPositionX(this Transform t, float x)
    {
        Vector3 p = t.position;
        p.x = x;
        t.position = p;
    }

    public static void SetPositionY(this Transform t, float y)
    {
        Vector3 p = t.position;
        p.y = y;
        t.position = p;
    }
}
