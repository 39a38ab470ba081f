// Stand-in for NGUI's NGUITools: the helpers the game calls.
using UnityEngine;

public static class NGUITools
{
    public static T AddMissingComponent<T>(GameObject go) where T : Component
    {
        T c = go.GetComponent<T>();
        if (c == null) c = go.AddComponent<T>();
        return c;
    }

    /// Fits the object's box collider to its widget.
    public static void UpdateWidgetCollider(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        UIWidget widget = go.GetComponent<UIWidget>();
        if (box == null || widget == null) return;
        // The center always stays zero here. NGUI centers the box on the widget's bounds, so a
        // widget whose pivot is off center gets a different box.
        box.center = Vector3.zero;
        box.size = new Vector3(widget.width, widget.height, 0f);
    }
}
