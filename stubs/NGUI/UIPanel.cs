// Replacement for NGUI (a paid asset no registry serves): a panel drawing the widgets under it, with alpha, depth and clipping.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth = 0;
    [SerializeField] Vector2 mClipOffset = Vector2.zero;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
    public int startingRenderQueue = 3000;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    // Clip rectangle as centre x, centre y, width, height, before the offset.
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector4 finalClipRegion
    {
        get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
    }

    // The clip region as the draw call's shader gets it: centre and half size.
    public Vector4 drawCallClipRange
    {
        get
        {
            Vector4 cr = finalClipRegion;
            cr.z *= 0.5f;
            cr.w *= 0.5f;
            return cr;
        }
    }

    public Vector2 clipSoftness
    {
        get { return mClipSoftness; }
        set { mClipSoftness = value; }
    }

    // Corners of the clip region in world space, bottom-left, top-left, top-right, bottom-right.
    public Vector3[] worldCorners
    {
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - cr.z * 0.5f, y0 = cr.y - cr.w * 0.5f;
            float x1 = x0 + cr.z, y1 = y0 + cr.w;
            return new Vector3[]
            {
                transform.TransformPoint(x0, y0, 0f), transform.TransformPoint(x0, y1, 0f),
                transform.TransformPoint(x1, y1, 0f), transform.TransformPoint(x1, y0, 0f)
            };
        }
    }
}
