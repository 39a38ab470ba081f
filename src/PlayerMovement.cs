/*
 * Drives a fighter's horizontal movement in an arena centred on the world origin. Each frame,
 * Update turns the fighter toward its opponent and, once EnableGround has been called, pulls the
 * CharacterController down while it is airborne. Step requests (Move, MoveAttack, TestMoveAttack
 * and KeepClinchDistance) first cancel any running coroutines, then start MoveC, which moves at
 * constant speed for a set time. StopMove ends a step through the shared isMoving flag. Init has
 * to set the opponent before rotation or IsCloserOneToCenter can work, and Start supplies the
 * controller.
 */
using System.Collections;
using UnityEngine;
using jalriNor.Unity;
using Player;

public class PlayerMovement : MonoBehaviour {

    /// <summary>
    /// Defaults for Move and MoveC: with both at 0.2, a step lasts 0.2 seconds at 1 unit per second
    /// and covers about 0.2 units.
    /// </summary>
    public const float DefaultOneStepTime = 0.2f;
    public const float DefaultOneStepLength = 0.2f;

    


	/// <summary>
	/// While this is false, Move, MoveAttack and KeepClinchDistance do nothing and TestMoveAttack
	/// returns false.
	/// </summary>
	public bool isEnable = false;
    private CharacterController characterController;

    [HideInInspector]
    private PlayerMovement opponentMovement;

    protected Quaternion rotationOrigin;
    protected Quaternion rotationCurrent;
    protected Quaternion rotationFrom;
    protected Quaternion rotationTo;

    [HideInInspector]
    public Transform selfTransform;
    [HideInInspector]
    public Transform opponentTransform;
    /// <summary>
    /// Set true when MoveC starts and false when it ends; StopMove clears it so a running step
    /// leaves its loop on the next frame.
    /// </summary>
    public bool isMoving = false;
    public bool isEnableRotation = true;
    public float rotationSpeed = 5.0f;
    protected float min = 5f;

    


    /// <summary>
    /// Setting the opponent also caches its PlayerMovement, which IsCloserOneToCenter reads; until
    /// it is set, Update does not rotate.
    /// </summary>
    public Transform Opponent
    {
        set { opponentTransform = value;
        opponentMovement = value.GetComponent<PlayerMovement>();}
    }

    void Start()
    {
        selfTransform = transform;
        rotationOrigin = selfTransform.rotation;
        characterController = GetComponent<CharacterController>();
    }
	public void Init(Transform opponent)
	{
		Opponent = opponent;
	}
    void Update()
    {
        if (opponentTransform && isEnableRotation)
        {
            rotationFrom = selfTransform.rotation;
            rotationTo = Quaternion.LookRotation(opponentTransform.position - selfTransform.position);

            // The interpolation factor is rotationSpeed times frame time, so at 5 and 0.02 s each
            // frame closes about a tenth of the remaining turn.
            rotationCurrent = Quaternion.Slerp(
                                rotationFrom,
                                rotationTo,
                                rotationSpeed * Time.deltaTime
                                );

            // Raw x and z quaternion components are taken from the rotation captured in Start
            // before the result is assigned.
            rotationCurrent.x = rotationOrigin.x;
            rotationCurrent.z = rotationOrigin.z;
            selfTransform.rotation = rotationCurrent;

            rotationFrom.x = 0;
            rotationFrom.z = 0;
            rotationTo.x = 0;
            rotationTo.z = 0;
        }

        // While the controller is not grounded, each frame moves it by 0.98 times the frame time
        // downward, about 0.0196 units at 0.02 s; x and z of charactoreMove are never assigned, so
        // the move is vertical only.
        if (isEnableGround)
        {
            if(!characterController.isGrounded){
                charactoreMove.y = -9.8f * Time.deltaTime *0.1f;
                characterController.Move(charactoreMove);
            }
        }

    }
    Vector3 charactoreMove;
    bool isEnableGround = false;
    public void EnableGround()
    {
        isEnableGround = true;
    }


    public void KeepClinchDistance()
    {
		if (!isEnable)
		return;
        StopMove();

        // Gap left after the configured clinch spacing: at a distance of 1.5 and player_gap 1.0
        // the fighter steps 0.5 forward, and at 0.8 it steps 0.2 back. Exactly zero takes the back
        // branch with length zero.
        float clinchPlayerR = PlayerDistance.Instance.CurDistance
            - SdConfig.Instance.shAttack.Clinch.player_gap;

        if (clinchPlayerR > 0)
        {
            StartCoroutine(MoveC(PlayerDirection.FORWARD, clinchPlayerR, DefaultOneStepTime));
        }
        else
        {
            StartCoroutine(MoveC(PlayerDirection.BACK, -clinchPlayerR, DefaultOneStepTime));
        }
    }

    /// <summary>
    /// 战锤技能前进
    /// </summary>
    /// <param name="moveAttack"></param>
    public void MoveAttack(string moveAttack)
    {
		if (!isEnable)
		return;
        StopAllCoroutines();

        var move = SdConfig.Instance.shMove.GetBean(moveAttack);
        float targetStep = move.dis;
        float dis = PlayerDistance.Instance.DistanceGap(moveAttack);
        // Dividing by the animator speed keeps the step in time with the animation, so a 0.4 s
        // move at speed 2 lasts 0.2 s.
        float duration = move.duration / Game.GameContext.Instance.context1.animatorController.mAnimator.speed;

        // The step length is the smaller of the measured gap and the configured step scaled by the
        // tolerance.
        if (dis > targetStep * GlobalConfig.Instance.AttackDistanceTolerance)
        {
            StartCoroutine(MoveC(PlayerDirection.FORWARD, targetStep * GlobalConfig.Instance.AttackDistanceTolerance, duration));
        }
        else
        {
            StartCoroutine(MoveC(PlayerDirection.FORWARD, dis, duration));
        }
    }
    public bool TestMoveAttack(string moveAttack)
    {
		if (!isEnable)
		return false;
		
        StopAllCoroutines();

        var move = SdConfig.Instance.shMove.GetBean(moveAttack);
        float targetStep = move.dis;
        float duration = move.duration / Game.GameContext.Instance.context1.animatorController.mAnimator.speed;

        // Unlike MoveAttack, this always takes the full scaled step whatever the distance.
        StartCoroutine(MoveC(PlayerDirection.FORWARD, targetStep * GlobalConfig.Instance.AttackDistanceTolerance, duration));
        return true;
    }
    public void Move(PlayerDirection dir,float dis =DefaultOneStepLength,float stepTime= DefaultOneStepTime )
    {
		if (!isEnable)
		return;
        StopAllCoroutines();
        StartCoroutine(MoveC(dir,dis,stepTime));
    }
    public bool IsReachEdge()
    {
        // Uses the horizontal distance from the world origin.
        return this.DistanceToCenter() >= 3.4f;
    }
    public bool IsCloserOneToCenter()
    {
        return DistanceToCenter() < opponentMovement.DistanceToCenter();
    }

    public float DistanceToCenter()
    {
        return new Vector2(this.transform.position.x,
            this.transform.position.z).magnitude;
    }

    /// <summary>
    /// The direction is fixed from the facing at the start, so turns made later in Update do not
    /// steer a step already running.
    /// </summary>
    IEnumerator MoveC(PlayerDirection dir,float stepLength = DefaultOneStepLength, float stepTime = DefaultOneStepTime)
    {
        var direction = this.transform.forward.normalized;
        switch (dir)
        {
            case PlayerDirection.BACK:
                direction = Quaternion.Euler(0, 180, 0) * direction;
                break;
            case PlayerDirection.FORWARD:
            default:
                break;
            case PlayerDirection.LEFT:
                direction = Quaternion.Euler(0, -90, 0) * direction;
                break;
            case PlayerDirection.RIGHT:
                direction = Quaternion.Euler(0, 90, 0) * direction;
                break;
            case PlayerDirection.CENTER:
                // Turns the facing onto the line toward the origin, so a CENTER step heads
                // straight for the centre.
                var toCenter = Quaternion.FromToRotation(this.transform.forward, (Vector3.zero - this.transform.position).normalized);
                direction = toCenter * direction;
                break;

        }
        float start = Time.time;
        // Speed is chosen so stepLength is covered in stepTime; 0.5 over 0.2 s gives 2.5 units per
        // second.
        float speed = stepLength / stepTime;
        direction.y = 0;
        isMoving = true;
        while (Time.time - start < stepTime && isMoving)
        {
            float dist2Center = this.transform.position.magnitude;
            // A backward step ends early once the full 3D distance from the origin reaches 4.
            if (dist2Center >= 4 && dir == PlayerDirection.BACK)
            {
                break;
            }
            var move = direction * speed * Time.deltaTime;
            move.y = 0;
            characterController.Move(move);
            yield return null;
        }

        isMoving = false;
        yield return null;
    }

    public void StopMove()
    {
        isMoving = false;
        StopAllCoroutines();
    }

    /// <summary>
    /// 条件为玩家与场地中心连线与玩家front方向朝向之间的夹角
    /// </summary>
    /// <returns></returns>
    public bool IsFaceStageOut()
    {
        var fromCenter = this.transform.position.normalized;
        var forward = this.transform.forward;
        float angle = Vector2.Angle(new Vector2(fromCenter.x, fromCenter.z), new Vector2(forward.x, forward.z));
        // True when the horizontal facing is within 90 degrees of the outward line from the
        // centre, meaning the fighter faces away from it.
        return (angle < 90 || angle >= 270);
    }

    bool DoStrategy(BoxerUtils.Strategy strategy)
    {
        return false;
    }




}
