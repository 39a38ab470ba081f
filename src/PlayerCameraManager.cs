using UnityEngine;
using brinenor.unity.extension;

/// <summary>
/// a fighter's camera points: where the fight's camera goes for its win, its loss, its last blow, a clinch and standing up.
/// </summary>
public class PlayerCameraManager : BaseMonoBehaviour
{
    public Transform playerWin;
    public Transform playerLose;
    public Transform lastAttackPlayerTarget;
    public Transform playerTryClinchQTE;
    public Transform enemyTryClinchQTE;
    public Transform standUp;

    /// <summary>
    /// the fighter's own cameras (the menu's views of it) are off in the fight.
    /// </summary>
    public void HideCamera()
    {
        foreach (Camera c in GetComponentsInChildren<Camera>())
        {
            c.enabled = false;
        }
    }
}
