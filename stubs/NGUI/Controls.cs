// Stands in for NGUI's controls: UIInput (value shown in its label), UIToggle (a click checks it and
// unchecks the others of its group), UISlider (value 0..1), UIButton (runs onClick when clicked),
// UIScrollView (movement), UIPopupList (items, value, onChange), UIPlayAnimation and UIEventListener
// (onClick with the clicked object).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    [SerializeField]
    string mValue = "";

    /// <summary>The typed text; the label shows it.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
        }
    }
}

public class UIToggle : MonoBehaviour
{
    /// <summary>Toggles of the same group (not 0) are checked one at a time.</summary>
    public int group;
    [SerializeField]
    bool mValue;

    /// <summary>Checking a toggle of a group unchecks the others of its group, which keeps one checked.</summary>
    public bool value
    {
        get { return mValue; }
        set
        {
            if (group != 0)
            {
                if (!value) return;
                foreach (UIToggle other in FindObjectsOfType<UIToggle>())
                {
                    if (other != this && other.group == group) other.mValue = false;
                }
            }
            mValue = value;
        }
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }
}

public class UISlider : MonoBehaviour
{
    [SerializeField]
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (!enabled) return;
        EventDelegate.Execute(onClick);
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public Movement movement = Movement.Horizontal;
}

public class UIPopupList : MonoBehaviour
{
    /// <summary>The list whose onChange is running.</summary>
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField]
    string mSelectedItem;

    /// <summary>The selected item; a change runs onChange with current set to this list.</summary>
    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            if (value == null) return;
            UIPopupList previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}

public class UIPlayAnimation : MonoBehaviour
{
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    /// <summary>The listener on go, added when it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
