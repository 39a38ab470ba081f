// Stand-in for NGUI's UIAnchor, UIStretch, UIScrollView, UIDragScrollView, UITable and UICenterOnChild, with the
// maker's UIAnchor.rePosition and UIStretch.Resize. Anchors and stretches work in UI units of the root's manual
// height (480 high, as wide as the screen's aspect); scroll views only remember what the code reads back.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Camera uiCamera;
    public GameObject container;
    public Side side = Side.Center;
    public bool runOnlyOnce = true;
    public Vector2 relativeOffset = Vector2.zero;

    /// The size of the UI in its own units.
    internal static Vector2 ScreenSize
    {
        get { return new Vector2(480f * Screen.width / Screen.height, 480f); }
    }

    void Update()
    {
        rePosition();
        if (runOnlyOnce) enabled = false;
    }

    /// The maker's change: places the object at once from side and relativeOffset.
    public void rePosition()
    {
        Vector2 size = ScreenSize;
        float x = side == Side.Left || side == Side.TopLeft || side == Side.BottomLeft ? -0.5f
            : side == Side.Right || side == Side.TopRight || side == Side.BottomRight ? 0.5f : 0f;
        float y = side == Side.Bottom || side == Side.BottomLeft || side == Side.BottomRight ? -0.5f
            : side == Side.Top || side == Side.TopLeft || side == Side.TopRight ? 0.5f : 0f;
        Vector3 pos = transform.localPosition;
        pos.x = (x + relativeOffset.x) * size.x;
        pos.y = (y + relativeOffset.y) * size.y;
        transform.localPosition = pos;
    }
}

public class UIStretch : MonoBehaviour
{
    public enum Style { None, Horizontal, Vertical, Both, BasedOnHeight, FillKeepingRatio, FitInternalKeepingRatio }

    public Camera uiCamera;
    public Style style = Style.None;
    public bool runOnlyOnce = true;
    public Vector2 relativeSize = Vector2.one;

    void Update()
    {
        Resize();
        if (runOnlyOnce) enabled = false;
    }

    /// The maker's change: sizes the widget (or scales the object) at once from style and relativeSize.
    public void Resize()
    {
        if (style == Style.None) return;
        Vector2 size = UIAnchor.ScreenSize;
        float w = size.x * relativeSize.x, h = size.y * relativeSize.y;
        if (style == Style.BasedOnHeight) w = size.y * relativeSize.x;
        UIWidget widget = GetComponent<UIWidget>();
        bool horizontal = style != Style.Vertical, vertical = style != Style.Horizontal;
        if (widget != null)
        {
            if (horizontal) widget.width = Mathf.RoundToInt(w);
            if (vertical) widget.height = Mathf.RoundToInt(h);
            return;
        }
        Vector3 scale = transform.localScale;
        if (horizontal) scale.x = w;
        if (vertical) scale.y = h;
        transform.localScale = scale;
    }
}

public class UIScrollView : MonoBehaviour
{
    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    /// Back to the start of the content (NGUI's older name for ResetPosition).
    public void Reset()
    {
        // Only zeroes the local position; NGUI moves the content by its bounds and pivot.
        transform.localPosition = Vector3.zero;
    }
}

public class UIDragScrollView : MonoBehaviour
{
}

public class UITable : MonoBehaviour
{
}

public class UICenterOnChild : MonoBehaviour
{
}
