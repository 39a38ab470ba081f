/*
 * Helpers for Unity objects and NGUI widgets: loading prefabs, wiring buttons, showing and hiding
 * UI, setting layers and placement, and finding or adding components. Most are extension methods,
 * and several build on `GetComponentOrNew` so repeated calls don't stack components.
 */
using System;
using UnityEngine;

/// Helpers for game objects and widgets; each also serves as an extension method.
public static class GameObjectHelper
{
    /// <summary>
    /// 按钮的反馈：None没有反馈，Normal按下变色/换图，Scale按下缩放
    /// </summary>
    public enum BtnType
    {
        None,
        Normal,
        Scale,
    }

    /// Null, or a Unity object that has been destroyed.
    public static bool IsNull(this object o)
    {
        // Unity overloads `==` for `UnityEngine.Object` so a destroyed object equals null. The
        // cast is needed because `==` on a plain `object` only compares references.
        return o == null || o is UnityEngine.Object && (UnityEngine.Object)o == null;
    }

    /// <summary>
    /// 从Resources加载prefab并实例化，名字去掉(Clone)
    /// </summary>
    public static GameObject Initiate(string path)
    {
        // `as` gives null both when nothing is at the path and when the asset isn't a
        // `GameObject`; either way this throws with the path.
        var prefab = Resources.Load(path) as GameObject;
        if (prefab == null)
        {
            throw new ArgumentException("no prefab at Resources/" + path);
        }
        var go = UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        return go;
    }

    /// <summary>
    /// 给物体加按钮，点击执行callback（替换原来的回调）
    /// </summary>
    public static UIButton AddButtonScript(this GameObject go, EventDelegate.Callback callback, BtnType type = BtnType.Normal, bool clearColor = false)
    {
        var button = go.GetComponentOrNew<UIButton>();
        EventDelegate.Set(button.onClick, callback);
        // With `None` the tween target is null, so the button gives no visual feedback; otherwise
        // the object itself is tweened.
        button.tweenTarget = type == BtnType.None ? null : go;
        if (type == BtnType.Scale)
        {
            // Only adds `UIButtonScale`. A scale component already on the object stays when a
            // later call passes another type.
            go.GetComponentOrNew<UIButtonScale>();
        }
        if (clearColor)
        {
            // Hover and pressed take the default colour, so the colour never changes on touch.
            button.hover = button.pressed = button.defaultColor;
        }
        return button;
    }

    public static UIButton AddButtonScriptInChild(this Transform parent, string path, EventDelegate.Callback callback, BtnType type = BtnType.Normal, bool clearColor = false)
    {
        var child = parent.Find(path);
        if (child == null)
        {
            // Throws instead of returning null, naming both the parent and the path.
            throw new ArgumentException("no button at " + parent.name + "/" + path);
        }
        return AddButtonScript(child.gameObject, callback, type, clearColor);
    }

    /// <summary>
    /// 显示物体和它下面的所有物体；页面里被一起隐藏的父物体也显示出来（不打开关着的页面）
    /// </summary>
    public static void UIShow(this GameObject go)
    {
        go.SetActiveRecursively(true);
        // Walks up, turning on hidden parents. It stops at the first parent already active or at
        // one holding a `UIPanel`, so a closed page stays closed.
        for (Transform p = go.transform.parent; p != null && !p.gameObject.activeSelf && p.GetComponent<UIPanel>() == null; p = p.parent)
        {
            p.gameObject.SetActive(true);
        }
    }

    public static void UIShow(this Component c)
    {
        UIShow(c.gameObject);
    }

    /// <summary>
    /// 隐藏物体和它下面的所有物体
    /// </summary>
    public static void UIHide(this GameObject go)
    {
        go.SetActiveRecursively(false);
    }

    public static void UIHide(this Component c)
    {
        UIHide(c.gameObject);
    }

    /// <summary>
    /// 显示或隐藏，完成后调用onFinished
    /// </summary>
    public static void SetActive(this Transform t, bool active, Action onFinished = null)
    {
        t.gameObject.SetActive(active);
        if (onFinished != null)
        {
            // `onFinished` runs right away, in the same call, after the active state is set.
            onFinished();
        }
    }

    public static void SetLayer(Transform t, int layer, bool recursive)
    {
        t.gameObject.layer = layer;
        if (recursive)
        {
            foreach (Transform child in t)
            {
                // Depth-first over the whole subtree when `recursive` is set; otherwise only `t`
                // itself changes.
                SetLayer(child, layer, true);
            }
        }
    }

    public static void SetLayer(Transform t, string layerName, bool recursive)
    {
        SetLayer(t, LayerMask.NameToLayer(layerName), recursive);
    }

    /// <summary>
    /// 把t放到pos的位置和朝向
    /// </summary>
    public static void SetPos2Rot(Transform t, Transform pos)
    {
        t.position = pos.position;
        t.rotation = pos.rotation;
    }

    public static void ZeroLocalPosRot(this Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
    }

    public static T FindComponent<T>(this Transform t, string path) where T : Component
    {
        var child = t.Find(path);
        // Returns null when the child is missing, whereas `FindOrNewComponent` below dereferences
        // the result of `Find` directly.
        return child == null ? null : child.GetComponent<T>();
    }

    public static T FindComponent<T>(this string path, Transform t) where T : Component
    {
        return t.FindComponent<T>(path);
    }

    /// <summary>
    /// 子物体上的组件，没有就加上
    /// </summary>
    public static T FindOrNewComponent<T>(this Transform t, string path) where T : Component
    {
        return t.Find(path).gameObject.GetComponentOrNew<T>();
    }

    public static T GetComponentOrNew<T>(this GameObject go) where T : Component
    {
        var c = go.GetComponent<T>();
        if (c == null)
        {
            // Adds only when none is present, so calling this repeatedly never adds a second copy.
            c = go.AddComponent<T>();
        }
        return c;
    }

    public static void RemoveComponent<T>(this GameObject go) where T : Component
    {
        var c = go.GetComponent<T>();
        if (c != null)
        {
            // `Destroy` takes effect at the end of the frame, so `GetComponent` may still return
            // the component within the same frame.
            UnityEngine.Object.Destroy(c);
        }
    }

    /// <summary>
    /// 换图；makePixelPerfect按图的原始大小（替身里没有图的大小，不变）
    /// </summary>
    public static void SetSpriteName(this UISprite sprite, string spriteName, bool makePixelPerfect = false)
    {
        sprite.spriteName = spriteName;
    }

    /// <summary>
    /// 按钮所有状态都用同一张图
    /// </summary>
    public static void SetAllSprite(this UIButton button, string spriteName)
    {
        button.normalSprite = button.hoverSprite = button.pressedSprite = button.disabledSprite = spriteName;
        // The widget's current sprite is also set, so the new image shows at once rather than on
        // the next state change.
        var sprite = button.GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.spriteName = spriteName;
        }
    }
}
