using UnityEngine;
using Game;

/// <summary>
/// the fight's camera: beside the two fighters, looking across them; the fight's moments (clinch, knock-out, win and lose)
/// move it to a fighter's camera point until it is set back to normal.
/// </summary>
public class ThirdPersonCamera : SingletonComponent<ThirdPersonCamera>
{
    public Camera mainCamera;
    public bool on;
    public float distance = 3.2f;
    public float height = 1.5f;
    public float followSpeed = 5f;

    private Transform target;
    private Transform lookTarget;

    public void Reset()
    {
        on = false;
        SetNormal();
        Follow(1f);
    }

    public void SetNormal()
    {
        target = null;
        lookTarget = null;
    }

    public void SetWinLose(Transform target)
    {
        SetTarget(target);
    }

    public void SetLastAttack(Transform target)
    {
        SetTarget(target);
    }

    public void SetTryClinchQte(Transform target)
    {
        SetTarget(target);
    }

    public void SetStandUp(Transform target)
    {
        SetTarget(target);
    }

    /// <summary>
    /// the ground fight: the camera stays beside the fighters and aims at the submitted body.
    /// </summary>
    public void SetSubmission()
    {
        target = null;
        lookTarget = GameContext.Instance.submissionTargetBodyHitPosition == null ? null : GameContext.Instance.submissionTargetBodyHitPosition.transform;
    }

    private void SetTarget(Transform target)
    {
        this.target = target;
        lookTarget = null;
    }

    void LateUpdate()
    {
        if (target != null)
        {
            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, target.position, followSpeed * Time.deltaTime);
            mainCamera.transform.rotation = Quaternion.Slerp(mainCamera.transform.rotation, target.rotation, followSpeed * Time.deltaTime);
            return;
        }
        if (on)
        {
            Follow(followSpeed * Time.deltaTime);
        }
    }

    private void Follow(float t)
    {
        var context = GameContext.Instance;
        if (mainCamera == null || context.context1 == null || context.context2 == null)
        {
            return;
        }
        Vector3 p1 = context.context1.transform.position;
        Vector3 p2 = context.context2.transform.position;
        Vector3 mid = (p1 + p2) * 0.5f;
        Vector3 across = p2 - p1;
        across.y = 0;
        Vector3 side = across.sqrMagnitude > 0 ? Vector3.Cross(across.normalized, Vector3.up) : Vector3.back;
        mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, mid + side * distance + Vector3.up * height, t);
        mainCamera.transform.LookAt(lookTarget != null ? lookTarget.position : mid + Vector3.up * height * 0.8f);
    }
}
