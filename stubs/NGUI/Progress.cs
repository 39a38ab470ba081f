// Stand-in for NGUI's UIProgressBar and UISlider: a value from 0 to 1 that fills the foreground sprite.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

    public UIWidget foregroundWidget;
    public UIWidget backgroundWidget;
    public FillDirection fillDirection = FillDirection.LeftToRight;
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            UISprite sprite = foregroundWidget as UISprite;
            if (sprite != null) sprite.fillAmount = v;
        }
    }
}

public class UISlider : UIProgressBar
{
}
