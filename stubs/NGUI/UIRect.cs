// Replacement for NGUI (a paid asset no registry serves): the base of widgets and panels (alpha down the tree).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    UIRect mParent;
    Transform mParentTransform;
    bool mParentFound;

    public abstract float alpha { get; set; }

    // The nearest UIRect above this one, kept until the direct parent changes or MarkParentAsChanged.
    public UIRect parent
    {
        // NGUI's keeps the cached parent until ParentHasChanged, even after a re-parenting.
        get
        {
            if (!mParentFound || mParentTransform != transform.parent) FindParent();
            return mParent;
        }
    }

    void FindParent()
    {
        mParentFound = true;
        mParentTransform = transform.parent;
        mParent = mParentTransform != null ? NGUITools.FindInParents<UIRect>(mParentTransform.gameObject) : null;
    }

    // Alpha as drawn: this one's alpha times that of every rect above.
    public virtual float finalAlpha
    {
        get
        {
            UIRect p = parent;
            return p != null ? alpha * p.finalAlpha : alpha;
        }
    }

    public virtual void ParentHasChanged()
    {
        mParentFound = false;
        mParent = null;
    }
}
