using UnityEngine;
using jalriNor.Unity;

/// <summary>
/// the arena's key light turns with the camera it follows, so the fighters are lit from the viewer's side.
/// </summary>
public class LightFollowTarget : SingletonScript<LightFollowTarget>
{
    public GameObject target;

    void LateUpdate()
    {
        if (target != null)
        {
            transform.rotation = target.transform.rotation;
        }
    }
}
