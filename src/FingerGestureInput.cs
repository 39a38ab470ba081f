using UnityEngine;
using Game;
using player;

/// <summary>
/// the player's gestures on the fight screen: a tap throws a jab, a swipe right a hook, up an uppercut, down a kick, left a dodge.
/// Taps come from the fight page's tap button, swipes from the touch's drag.
/// </summary>
public class FingerGestureInput : SingletonComponent<FingerGestureInput>
{
    /// <summary>
    /// the shortest swipe: a share of the screen's height.
    /// </summary>
    public float swipeDistance = 0.1f;

    public bool on = true;

    private Vector3 downPosition;
    private bool isDown;
    private bool isRight;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            downPosition = Input.mousePosition;
            isDown = true;
        }
        if (isDown && Input.GetMouseButtonUp(0))
        {
            isDown = false;
            Vector3 delta = Input.mousePosition - downPosition;
            if (delta.magnitude >= Screen.height * swipeDistance)
            {
                Swipe(delta);
            }
        }
    }

    private void Swipe(Vector3 delta)
    {
        if (Mathf.Abs(delta.x) >= Mathf.Abs(delta.y))
        {
            if (delta.x > 0)
            {
                Attack(isRight ? AnimParam.attack_hook_right : AnimParam.attack_hook_left, "swipe_right");
            }
            else if (on)
            {
                GameContext.Instance.context1.playerController.Input(InputSignal.Dodge);
            }
        }
        else if (delta.y > 0)
        {
            Attack(isRight ? AnimParam.attack_uppercut_right : AnimParam.attack_uppercut_left, "swipe_up");
        }
        else
        {
            Attack(isRight ? AnimParam.attack_upperkick_right : AnimParam.attack_upperkick_left, "swipe_down");
        }
    }

    public void BtnTap()
    {
        Attack(isRight ? AnimParam.attack_jab_right : AnimParam.attack_jab_left, "tap");
    }

    private void Attack(string action, string gesture)
    {
        if (!on)
        {
            return;
        }
        if (GameContext.Instance.context1.playerController.Input(InputSignal.Attack, action))
        {
            isRight = !isRight;
            if (!Database.BFTutorial.IsFinished)
            {
                TutorialManager.Instance.Signal(gesture);
            }
        }
    }
}
