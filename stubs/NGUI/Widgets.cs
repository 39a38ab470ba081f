// Stand-in for NGUI's UIRoot, UICamera, UIPanel, UIWidget, UISprite, UILabel and UIAtlas:
// widgets keep their values (text, spriteName, alpha, color, depth, fill); nothing is drawn.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }

    public Scaling scalingStyle = Scaling.PixelPerfect;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
}

/// Sends touches to the objects under it; the start plays this part (see host/Program.cs Touch).
public class UICamera : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public int depth;
    public int sortingOrder;
    public Vector2 clipOffset;
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = Mathf.Clamp01(value); }
    }
}

public class UIAtlas : MonoBehaviour
{
}

public class UISprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

    public Type type = Type.Simple;

    public string spriteName;
    public UIAtlas atlas;
    public FillDirection fillDirection = FillDirection.Horizontal;
    public bool invert;
    float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}
