/*
 * Records the local position, rotation and scale each time the object is enabled, and restores
 * them on disable.
 */
using UnityEngine;

public class ResetLocalTransWhenDisabled : MonoBehaviour
{
    Vector3 initPosition;
    Quaternion initRotation;
    Vector3 initScale;
    void OnEnable()
    {
        initPosition = transform.localPosition;
        initRotation = transform.localRotation;
        initScale = transform.localScale;
    }

    void OnDisable()
    {
        transform.localPosition = initPosition;
        transform.localRotation = initRotation;
        transform.localScale = initScale;
    }
}
