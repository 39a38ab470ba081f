using UnityEngine;
using brinenor.unity.extension;
using Player;

/// <summary>
/// a fighter model of the menu's pages (profile, quick play, skills, gym): dressed as the fighter it shows, posed by its
/// skill animator, seen by the page's own camera, turned by a drag, holding the gym's equipment.
/// </summary>
public class UIModelManager : BaseMonoBehaviour
{
    public PlayerDecor decor;
    public SkillAnimator skillAnimator;
    public ProfileCamPos profileCamPos;
    public Camera quickPlayCamera;
    public Camera skillCamera;
    public Camera trainCamera;
    public float dragSpeed = 0.5f;

    private string layerName;
    private Transform parentOrigin;
    private Transform dummy;

    public string LayerName
    {
        get { return layerName; }
        set
        {
            layerName = value;
            GameObjectHelper.SetLayer(transform, value, true);
        }
    }

    void Awake()
    {
        parentOrigin = transform.parent;
    }

    public void ShowQuickPlay(PlayerBean bean)
    {
        Show(bean, quickPlayCamera);
    }

    public void ShowSkill(PlayerBean bean)
    {
        Show(bean, skillCamera);
    }

    public void ShowProfile(PlayerBean bean)
    {
        Show(bean, profileCamPos.profileCamera);
    }

    public void ShowTrain(PlayerBean bean)
    {
        Show(bean, trainCamera);
    }

    private void Show(PlayerBean bean, Camera camera)
    {
        GameObjectHelper.UIShow(transform);
        decor.SetAll(bean);
        DeactiveCameras();
        if (camera != null)
        {
            camera.enabled = true;
        }
    }

    public void DeactiveCameras()
    {
        foreach (Camera c in GetComponentsInChildren<Camera>())
        {
            c.enabled = false;
        }
    }

    /// <summary>
    /// quick play shows the two fighters one above the other: this one in the upper half of the screen.
    /// </summary>
    public void UpperQuickPlayCamera()
    {
        quickPlayCamera.rect = new Rect(0, 0.5f, 1, 0.5f);
    }

    public void LowerQuickPlayCamera()
    {
        quickPlayCamera.rect = new Rect(0, 0, 1, 0.5f);
    }

    public void OnDrag(Vector2 delta)
    {
        transform.Rotate(0, -delta.x * dragSpeed, 0);
    }

    /// <summary>
    /// the gym's equipment: the model takes its place on it.
    /// </summary>
    public void Dummy(Transform equipment)
    {
        ClearDummy();
        dummy = equipment;
        GameObjectHelper.UIShow(equipment);
        PlayerPositionAjust ajust = equipment.GetComponent<PlayerPositionAjust>();
        if (ajust != null)
        {
            ajust.Ajust(transform, null);
        }
    }

    public void ClearDummy()
    {
        if (dummy == null)
        {
            return;
        }
        transform.parent = parentOrigin;
        GameObjectHelper.UIHide(dummy);
        dummy = null;
    }
}
