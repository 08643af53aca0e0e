// Replacement for NGUI (a paid asset no registry serves): a checkbox or, with a group, a radio button; a click flips it
// and each change of state calls onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();

    public int group = 0;
    public UIWidget activeSprite;
    public bool startsActive = false;
    public bool optionCanBeNone = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public static UIToggle current;

    bool mIsActive;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    void Start()
    {
        if (mStarted) return;
        mStarted = true;
        mIsActive = !startsActive;
        Set(startsActive, false);
    }

    // A click turns it on, and off again unless it is one of a group that must keep one on.
    void OnClick()
    {
        if (enabled) value = !value;
    }

    // Turns this one on or off; turning one of a group on turns the others of the group off.
    public void Set(bool state)
    {
        Set(state, true);
    }

    void Set(bool state, bool notify)
    {
        if (!mStarted)
        {
            startsActive = state;
            return;
        }
        if (mIsActive == state) return;
        if (group != 0 && state)
        {
            foreach (UIToggle other in list.ToArray())
                if (other != this && other.group == group) other.Set(false);
        }
        mIsActive = state;
        if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
        if (!notify) return;
        UIToggle previous = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = previous;
    }
}
