// Replacement for NGUI (a paid asset no registry serves): makes dragging this object drag a scroll view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void Start()
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
    }

    void OnDrag(Vector2 delta)
    {
        if (scrollView != null && enabled) scrollView.Drag(delta);
    }
}
