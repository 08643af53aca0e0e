// Replacement for NGUI (a paid asset no registry serves): the root of the UI tree with its design size.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualWidth = 1280;
    public int manualHeight = 720;
}
