/*
 * Rotates this object's transform about Z in two modes: a timed spin started by Rotate and eased
 * by animationCurve, or a decaying drag rotation fed by DragStart, Drag and DragOut; Update gives
 * the spin priority over dragging.
 */
using UnityEngine;

/// <summary>
/// 转圈动画，用于设置界面返回按钮点击，仅限游戏内使用
/// </summary>
public class SpinRotation : MonoBehaviour {
	//加速时间，单位为秒
	const float duration = 5;

	public AnimationCurve animationCurve;

	//是否正在播放转圈动画
	private bool spinning;
	//转圈总度数
	private float MaxRotate;
	//当前转圈的度数
	private float rotateAcc;
	//当前转圈的时间
	private float curTime;
	//结束时的回调
	public EventDelegate.Callback onFinished;

	//拖拽时的目标旋转量
	private float rotateTarget;

	//是否处于拖拽状态
	private bool isDragging;

	//转圈圈数
	private int round = 4;

	public bool Spinning {
		get {
			return spinning;
		}
	}



	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (spinning) {
			curTime += Time.deltaTime;
			var percentage = animationCurve.Evaluate(curTime / duration);
			// Delta is whatever is still needed to reach the curve's fraction of MaxRotate, so the
			// spin ends only once the curve evaluates to 1 or more.
			var delta = MaxRotate * percentage - rotateAcc;
			transform.Rotate(0, 0, -delta);
			rotateAcc += delta;
			if (rotateAcc >= MaxRotate) {
				spinning = false;
				if (onFinished != null)
					onFinished();
			}
		} else if (isDragging) {
			// Applies 10% of the pending target and then keeps 70% of it, so a target of 100 turns
			// 10, 7, 4.9 degrees on successive frames.
			var delta = rotateTarget * 0.1f;
			transform.Rotate(0, 0, delta);
			rotateTarget *= 0.7f;
		}
	}

	public void Drag(Vector2 delta) {
		const float multiplier = 5;
		if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) {
			rotateTarget -= delta.x;
		} else { 
			rotateTarget += delta.y;
		}
	}

	public void DragStart(GameObject go) {
		isDragging = true;
		rotateTarget = 0;
	}

	public void Rotate(int idx, EventDelegate.Callback onFinished) {
		this.onFinished = onFinished;
		spinning = true;
		// With round 4, idx 2 and a current z of 30, this gives 1440 + 270 + 30 = 1740 degrees.
		MaxRotate = 360 * round + 45 * (8 - idx) + transform.eulerAngles.z;
		rotateAcc = 0;
		curTime = 0; 
	}

	public void DragOut(GameObject go) {
		isDragging = false;
	}
}
