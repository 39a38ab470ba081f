// Stand-in for NGUI's UIButton, UIButtonScale, UIImageButton, UIEventListener, UIToggle and UIInput: a click (the
// OnClick message) runs the button's onClick list, a pressed scale button grows until let go, a listener routes
// OnPress, a toggle flips and runs onChange, an input shows its value in its label.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    public Color defaultColor = Color.white;
    public Color hover = new Color(0.88f, 0.88f, 0.88f, 1f);
    public Color pressed = new Color(0.72f, 0.72f, 0.72f, 1f);
    public GameObject tweenTarget;

    void OnClick()
    {
        if (current != null || !enabled) return;
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = null;
        }
    }
}

public class UIButtonScale : MonoBehaviour
{
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    Vector3 mScale;
    bool mPressed;

    /// <summary>
    /// The scale jumps at once to the pressed size and back, unlike NGUI, which tweens it over its
    /// duration.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (isPressed == mPressed) return;
        mPressed = isPressed;
        if (isPressed) mScale = transform.localScale;
        transform.localScale = isPressed ? Vector3.Scale(mScale, pressed) : mScale;
    }
}

/// NGUI's older sprite button.
public class UIImageButton : MonoBehaviour
{
}

public class UIEventListener : MonoBehaviour
{
    public delegate void BoolDelegate(GameObject go, bool state);

    public BoolDelegate onPress;

    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public bool startsActive;
    bool mValue;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mValue : startsActive; }
        set
        {
            if (!mStarted)
            {
                startsActive = value;
                return;
            }
            if (mValue == value) return;
            mValue = value;
            UIToggle previous = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = previous;
            }
        }
    }

    /// NGUI's older name for value.
    public bool isChecked { get { return value; } set { this.value = value; } }

    void Start()
    {
        if (mStarted) return;
        mStarted = true;
        mValue = startsActive;
    }

    void OnClick()
    {
        Start();
        if (enabled) value = !value;
    }
}

public class UIInput : MonoBehaviour
{
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    /// Shows the value, as NGUI's input does.
    public UILabel label;
    public int characterLimit;
    public bool isSelected;
    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (v == mValue) return;
            mValue = v;
            if (label != null) label.text = v;
        }
    }

    public void Submit()
    {
        EventDelegate.Execute(onSubmit);
    }
}
