/*
 * MoveTarget maps an item's part string to one of four anchors. LateUpdate then eases the camera's
 * position and rotation toward that anchor every frame.
 */
using UnityEngine;
using brinenor.unity.extension;

/// <summary>
/// the profile page's camera over a menu model: it moves to the body part of the item chosen (hair, gloves, trunks, tattoos).
/// </summary>
public class ProfileCamPos : BaseMonoBehaviour
{
    public Camera profileCamera;
    public Transform head;
    public Transform body;
    public Transform hand;
    public Transform leg;
    public float speed = 4f;

    private Transform target;

    public void MoveTarget(ProfileBean bean)
    {
        switch (bean.part)
        {
            case "Hair":
            case "Huzi_up":
            case "Huzi_down":
                target = head;
                break;
            case "Glove":
            case "Tattoo_arm":
                target = hand;
                break;
            case "Trunks":
                target = leg;
                break;
            // Any part not listed, including null, aims at the body.
            default:
                target = body;
                break;
        }
    }

    void LateUpdate()
    {
        // Nothing moves until MoveTarget has chosen an anchor.
        if (target == null || profileCamera == null)
        {
            return;
        }
        // The factor is speed times deltaTime. At speed 4 and 60 fps it is about 0.067, so each
        // frame closes roughly 7% of the remaining gap; values above 1 clamp and snap the camera
        // to the anchor.
        profileCamera.transform.position = Vector3.Lerp(profileCamera.transform.position, target.position, speed * Time.deltaTime);
        profileCamera.transform.rotation = Quaternion.Slerp(profileCamera.transform.rotation, target.rotation, speed * Time.deltaTime);
    }
}
