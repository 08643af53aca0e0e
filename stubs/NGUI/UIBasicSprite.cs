// Replacement for NGUI (a paid asset no registry serves): what sprites and textures share (draw type, fill).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected float mFillAmount = 1f;

    public Type type
    {
        get { return mType; }
        set { mType = value; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
