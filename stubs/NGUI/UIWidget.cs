// Replacement for NGUI (a paid asset no registry serves): a rectangle drawn by a panel, with colour, size and depth.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;

    UIPanel mPanel;
    Transform mPanelParent;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        // Setting alpha here only stores it in the colour, while NGUI's widget also invalidates
        // itself when the alpha changes so that its panel redraws it.
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(2, value); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(2, value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 localSize { get { return new Vector2(width, height); } }

    // The panel that draws this widget: the nearest one on this object or above.
    public UIPanel panel
    {
        get
        {
            if (mPanel == null || mPanelParent != transform.parent)
            {
                mPanelParent = transform.parent;
                mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
            }
            return mPanel;
        }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    // Corners in the widget's own space, bottom-left, top-left, top-right, bottom-right.
    Vector3[] localCorners
    {
        get
        {
            Vector2 po = NGUIMath.GetPivotOffset(mPivot);
            float x0 = -po.x * width, y0 = -po.y * height;
            float x1 = x0 + width, y1 = y0 + height;
            return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }

    public Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            for (int i = 0; i < 4; ++i) c[i] = transform.TransformPoint(c[i]);
            return c;
        }
    }

    public override void ParentHasChanged()
    {
        base.ParentHasChanged();
        mPanel = null;
    }
}
