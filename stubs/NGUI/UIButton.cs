// Replacement for NGUI (a paid asset no registry serves): a button that runs the view's click delegates when tapped.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}
