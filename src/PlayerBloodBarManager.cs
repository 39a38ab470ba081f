/*
 * Shows one health bar: Start caches the bar's foreground sprite, then each SetBar call feeds
 * values to the bar, makes the widget opaque, tints by remaining fraction and updates the label.
 */
using Config;
using player;
using UnityEngine;
using jalriNor.Async;

public class PlayerBloodBarManager : SingletonComponent<PlayerBloodBarManager>
{
    /// <summary>
    /// 载具血条3D
    /// </summary>
    public UIWidget gpVehicleHP;
    public BloodBar bloodbar;
    public UILabel lbNum;
    private UISprite foreSprite;

    public PlayerBloodBarManager()
    {

    }

    // Use this for initialization
    void Start()
    {
        // SetBar colors this sprite, so it depends on Start having run.
        foreSprite = bloodbar.GetForSprite();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Hide()
    {
    }

    public void SetBar(int cur, int tot)
    {
        bloodbar.Hitted(cur, tot);
        bloodbar.active = true;
        gpVehicleHP.alpha = 1;
        // Thresholds are inclusive: with tot 100, cur 40 is red, 70 yellow, 71 green.
        if (cur <= tot * 0.4f)
        {
            foreSprite.color = Color.red;
        }
        else if (cur <= tot * 0.7f)
        {
            foreSprite.color = Color.yellow;
        }
        else
        {
            foreSprite.color = new Color(125f / 255f, 1f, 90f / 255f);
        }
        if (lbNum != null)
        {
            lbNum.text = cur + "/" + tot;
        }
    }
}
