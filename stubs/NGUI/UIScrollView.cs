// Replacement for NGUI (a paid asset no registry serves): a clipped panel whose content is moved by dragging.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }

    public Movement movement = Movement.Horizontal;
    public Vector3 currentMomentum = Vector3.zero;

    UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
    bool canMoveVertically { get { return movement != Movement.Horizontal; } }

    // Bounds of the content, in this object's space.
    public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

    // Moves the content and shifts the clip region back, so the view stays where it is on screen.
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        Vector2 co = panel.clipOffset;
        co.x -= relative.x;
        co.y -= relative.y;
        panel.clipOffset = co;
    }

    // Brings the content's top-left edge back to the clip region's top-left edge.
    public void ResetPosition()
    {
        currentMomentum = Vector3.zero;
        Bounds b = bounds;
        if (b.size.x == 0f && b.size.y == 0f) return;
        Vector4 cr = panel.finalClipRegion;
        Vector3 d = Vector3.zero;
        if (canMoveHorizontally) d.x = (cr.x - cr.z * 0.5f) - b.min.x;
        if (canMoveVertically) d.y = (cr.y + cr.w * 0.5f) - b.max.y;
        MoveRelative(d);
    }

    /// <summary>
    /// Moves by the raw delta with no bounds check; NGUI's springs the content back inside the
    /// panel.
    /// </summary>
    internal void Drag(Vector2 delta)
    {
        Vector3 d = new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f);
        MoveRelative(d);
    }

    // What is left of a flick keeps moving the content and dies away.
    void LateUpdate()
    {
        if (currentMomentum.sqrMagnitude < 0.0000001f)
        {
            currentMomentum = Vector3.zero;
            return;
        }
        Drag(currentMomentum);
        currentMomentum *= Mathf.Clamp01(1f - 9f * Time.deltaTime);
    }
}
