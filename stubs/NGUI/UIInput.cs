// Replacement for NGUI (a paid asset no registry serves): a text field holding the typed value, shown by its label.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    [SerializeField] string mValue = "";

    public string value
    {
        get { return mValue; }
        // Setting the value fires no onChange here, unlike NGUI.
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
        }
    }
}
