// Replacement for NGUI (a paid asset no registry serves): a bar showing a value from 0 to 1 through its foreground widget.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;
    public int numberOfSteps = 0;
    [SerializeField] protected float mValue = 1f;

    int mFullWidth = -1;

    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            ForceUpdate();
        }
    }

    void Start()
    {
        ForceUpdate();
    }

    // A filled foreground shows the value as its fill, any other as its width.
    void ForceUpdate()
    {
        if (foregroundWidget == null) return;
        UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
        if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
        {
            sprite.fillAmount = value;
            return;
        }
        // Resizes the width taken at the first update; NGUI's sets the draw region instead.
        if (mFullWidth < 0) mFullWidth = foregroundWidget.width;
        foregroundWidget.width = Mathf.RoundToInt(mFullWidth * value);
    }
}
