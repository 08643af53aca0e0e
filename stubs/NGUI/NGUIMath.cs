// Replacement for NGUI (a paid asset no registry serves): layout arithmetic.
using UnityEngine;

public static class NGUIMath
{
    // Where the pivot sits in the rectangle, (0,0) bottom-left to (1,1) top-right.
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        Vector2 v = Vector2.zero;
        if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
        if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
        return v;
    }

    // Bounds of the active widgets under 'content', in the space of 'relativeTo'.
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>();
        bool found = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in widgets)
        {
            if (!w.enabled) continue;
            foreach (Vector3 wc in w.worldCorners)
            {
                Vector3 v = relativeTo.InverseTransformPoint(wc);
                if (!found) { min = max = v; found = true; }
                else { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
            }
        }
        if (!found) return new Bounds(Vector3.zero, Vector3.zero);
        Bounds b = new Bounds(min, Vector3.zero);
        b.Encapsulate(max);
        return b;
    }
}
