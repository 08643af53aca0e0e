// Replacement for NGUI (a paid asset no registry serves): a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    [SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

    /// <summary>
    /// A plain store, unlike NGUI, whose setter also marks the widget for redraw.
    /// </summary>
    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public Rect uvRect
    {
        get { return mRect; }
        set { mRect = value; }
    }
}
