// Replacement for NGUI (a paid asset no registry serves): a scroll bar, a progress bar with a thumb of some size.
using UnityEngine;

public class UIScrollBar : UIProgressBar
{
    [SerializeField] float mSize = 1f;

    public float barSize
    {
        get { return mSize; }
        set { mSize = Mathf.Clamp01(value); }
    }
}
