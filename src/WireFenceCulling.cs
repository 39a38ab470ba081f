/*
 * Hides the cage's columns and fence pieces that stand between the fight camera and the ring's
 * centre. Init gathers the direct children of both containers, and LateUpdate then sets each
 * piece's visibility every frame from the camera's ground position. SetCageActive(false) hides
 * every piece and stops the per-frame culling.
 */
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Unity;

/// <summary>
/// the cage's columns and wire fence: the pieces between the fight's camera and the ring's centre are hidden so they do not block the view.
/// </summary>
public class WireFenceCulling : SingletonScript<WireFenceCulling>
{
    public Transform columnContainer;
    public Transform wirefenceContainer;

    private List<Transform> pieces = new List<Transform>();
    private bool isCageActive = true;

    public void Init()
    {
        pieces.Clear();
        foreach (Transform container in new[] { columnContainer, wirefenceContainer })
        {
            if (container == null)
            {
                continue;
            }
            foreach (Transform piece in container)
            {
                pieces.Add(piece);
            }
        }
        SetCageActive(true);
    }

    public void SetCageActive(bool active)
    {
        isCageActive = active;
        foreach (Transform piece in pieces)
        {
            piece.gameObject.SetActive(active);
        }
    }

    void LateUpdate()
    {
        if (!isCageActive || ThirdPersonCamera.Instance == null || ThirdPersonCamera.Instance.mainCamera == null)
        {
            return;
        }
        Vector3 camPos = ThirdPersonCamera.Instance.mainCamera.transform.position;
        camPos.y = 0;
        foreach (Transform piece in pieces)
        {
            Vector3 piecePos = piece.position;
            piecePos.y = 0;
            // On the ground plane with the centre at the origin, a piece stays shown when it lies
            // opposite the camera or farther from it than the centre is: with the camera at (5,0),
            // a piece at (4,0) is hidden and one at (-4,0) shown.
            piece.gameObject.SetActive(Vector3.Dot(piecePos, camPos) <= 0 || (piecePos - camPos).magnitude > camPos.magnitude);
        }
    }
}
