// Replacement for NGUI (a paid asset no registry serves): helper functions.
using UnityEngine;

public static class NGUITools
{
    // A copy of the prefab, placed under the parent at its origin and on its layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static void SetActiveSelf(GameObject go, bool state)
    {
        if (go.activeSelf != state) go.SetActive(state);
    }

    // After a re-parenting: widgets and panels below look up their parent rect and panel again.
    public static void MarkParentAsChanged(GameObject go)
    {
        foreach (UIRect rect in go.GetComponentsInChildren<UIRect>(true)) rect.ParentHasChanged();
    }

    // The camera that draws the given layer, a UI camera first.
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (UICamera uc in UICamera.list)
        {
            Camera cam = uc.cachedCamera;
            if (cam != null && (cam.cullingMask & mask) != 0) return cam;
        }
        foreach (Camera cam in Object.FindObjectsOfType<Camera>())
            if ((cam.cullingMask & mask) != 0) return cam;
        return null;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }
}
