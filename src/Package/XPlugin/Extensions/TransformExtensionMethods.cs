/*
 * Sets one component of a Transform's position, local position or rotation, or its whole local
 * scale, by copying the Vector3, changing one field and assigning it back. The copy is needed
 * because Vector3 is a struct, so the value a property returns can't be changed in place.
 */
using UnityEngine;

// XPlugin 的 Transform 扩展：单独设置坐标分量（全局命名空间，所有脚本可用）
public static class TransformExtensionMethods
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

    // 对象上方一定高度的世界坐标（特效、飘字挂点）
    public static Vector3 HigherPosition(this Transform t, float height)
    {
        // For example, height 2 at position (1,0,3) gives (1,2,3) in world space.
        return t.position + Vector3.up * height;
    }

    public static void SetUniformLocalScale(this Transform t, float scale)
    {
        t.localScale = new Vector3(scale, scale, scale);
    }

    public static void SetLocalEulerAngleY(this Transform t, float y)
    {
        // Unity rebuilds Euler angles from the stored rotation, so the other two components may
        // come back in another equal form, such as 0 to 360 instead of negatives.
        Vector3 e = t.localEulerAngles;
        e.y = y;
        t.localEulerAngles = e;
    }

    public static void SetLocalEulerAngleZ(this Transform t, float z)
    {
        Vector3 e = t.localEulerAngles;
        e.z = z;
        t.localEulerAngles = e;
    }

    public static void SetEulerAngleY(this Transform t, float y)
    {
        Vector3 e = t.eulerAngles;
        e.y = y;
        t.eulerAngles = e;
    }
}
