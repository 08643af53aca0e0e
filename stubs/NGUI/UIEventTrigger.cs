// Replacement for NGUI (a paid asset no registry serves): runs the view's delegates when the finger goes down and up
// on the object (press-and-hold buttons).
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();

    void OnPress(bool pressed)
    {
        EventDelegate.Execute(pressed ? onPress : onRelease);
    }
}
