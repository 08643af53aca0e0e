// Replacement for NGUI (a paid asset no registry serves): a button that runs its view-set onClick delegates when tapped.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (enabled)
            EventDelegate.Execute(onClick);
    }
}
