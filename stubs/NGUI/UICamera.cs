// Replacement for NGUI (a paid asset no registry serves): the UI camera's event system; Notify sends an event message to an object.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub reads no input, unlike NGUI's; events arrive only through Notify.
/// </summary>
public class UICamera : MonoBehaviour
{
    public static readonly List<UICamera> list = new List<UICamera>();

    // World position of the last touch; whoever presses (host, test) sets it before a click that reads it.
    public static Vector3 lastWorldPosition = Vector3.zero;

    public LayerMask eventReceiverMask = -1;

    Camera mCam;

    public Camera cachedCamera
    {
        get
        {
            if (mCam == null) mCam = GetComponent<Camera>();
            return mCam;
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    // Sends an NGUI event ("OnClick", "OnPress" with a bool, "OnDrag" with a Vector2, ...) to every script on the object.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
