/*
 * Opens the link under the last click position in this object's UILabel.
 */
using UnityEngine;

public class OpenTextURL : MonoBehaviour
{
    private void OnClick()
    {
        UILabel component = base.GetComponent<UILabel>();
        Application.OpenURL(component.GetUrlAtPosition(UICamera.lastWorldPosition));
    }
}
