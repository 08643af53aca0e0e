// Replacement for NGUI (a paid asset no registry serves): lays out its children in rows and columns sized by their content.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public enum Direction { Down, Up }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical }

    public int columns = 0;
    public Direction direction = Direction.Down;
    public Sorting sorting = Sorting.None;
    public bool hideInactive = true;
    public Vector2 padding = Vector2.zero;
    public bool repositionNow = false;

    void Start()
    {
        Reposition();
    }

    void LateUpdate()
    {
        if (repositionNow) Reposition();
    }

    List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        return list;
    }

    // Each cell is as wide as the widest child of its column and as tall as the tallest of its row, padded on every side.
    public void Reposition()
    {
        // Unlike NGUI's UITable, which calls its onReposition delegate once the children are
        // placed, this stub has no such delegate, so nothing is told when a layout ends.
        repositionNow = false;
        List<Transform> children = GetChildList();
        int n = children.Count;
        if (n == 0) return;
        int cols = columns > 0 ? Mathf.Min(columns, n) : n;
        int rows = (n + cols - 1) / cols;
        Bounds[] bounds = new Bounds[n];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[rows];
        for (int i = 0; i < n; ++i)
        {
            bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(children[i], children[i]);
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], bounds[i].size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], bounds[i].size.y);
        }
        for (int i = 0; i < n; ++i)
        {
            int c = i % cols, r = i / cols;
            float x = padding.x;
            for (int k = 0; k < c; ++k) x += colWidth[k] + padding.x * 2f;
            float y = padding.y;
            for (int k = 0; k < r; ++k) y += rowHeight[k] + padding.y * 2f;
            Vector3 pos = children[i].localPosition;
            pos.x = x - bounds[i].min.x;
            pos.y = direction == Direction.Down ? -y - bounds[i].max.y : y - bounds[i].min.y;
            children[i].localPosition = pos;
        }
    }
}
