/*
 * Activates objectToToggle while this object's renderer is visible to any camera, and deactivates
 * it otherwise.
 */
using UnityEngine;

public class VisibleToggleObject : MonoBehaviour
{
    public GameObject objectToToggle;
    void OnBecameVisible()
    {
        objectToToggle.SetActive(true);
    }

    void OnBecameInvisible()
    {
        objectToToggle.SetActive(false);
    }
}
