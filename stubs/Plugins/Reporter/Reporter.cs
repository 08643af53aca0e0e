// Stand-in for the Unity Log Viewer's Reporter: an in-game log console that keeps its enabled and show state; it draws nothing.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public bool show;

    void OnDisable()
    {
        show = false;
    }
}
