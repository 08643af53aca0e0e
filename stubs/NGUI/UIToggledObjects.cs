// Replacement for NGUI (a paid asset no registry serves): shows the objects while its toggle is on (a tab's page).
// NGUI's toggle tells its state when it starts; this stand-in's does not, so the objects take it at Start.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    /// <summary>
    /// NGUI's class also has a deactivate list, which this stub lacks.
    /// </summary>
    public List<GameObject> activate = new List<GameObject>();

    UIToggle toggle;

    void Awake()
    {
        toggle = GetComponent<UIToggle>();
        EventDelegate.Add(toggle.onChange, Toggle);
    }

    void Start() { Set(toggle.value); }

    public void Toggle()
    {
        if (enabled) Set(toggle.value);
    }

    void Set(bool state)
    {
        foreach (GameObject go in activate)
            if (go != null) go.SetActive(state);
    }
}
