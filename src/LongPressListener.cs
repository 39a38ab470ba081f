/*
 * Raises onLongPress once a press on this NGUI object has been held for longPressDuration seconds,
 * and onPressUp on release; the press handler records the start time and Update checks it each
 * frame.
 */
using System;
using UnityEngine;
public class LongPressListener : MonoBehaviour {

	public float longPressDuration = 0.3f;
	private bool isPressing;
	private float tStartPress;
	public Action onLongPress;
	public Action onPressUp;


	// Use this for initialization
	void Start () {
		gameObject.AddComponent<BoxCollider> ();
		NGUITools.UpdateWidgetCollider(gameObject);

		UIEventListener.Get (gameObject).onPress =new UIEventListener.BoolDelegate(OnMyPress);

	}

	private void OnMyPress(GameObject go, bool state)
	{
		if (state) {
			if (!isPressing) {
				isPressing=true;
				tStartPress=Time.realtimeSinceStartup;
			}
		} else {
			isPressing=false;
			if(onPressUp!=null)onPressUp();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (isPressing && Time.realtimeSinceStartup-tStartPress>=longPressDuration) {
			// Clearing the flag makes the long press fire only once per hold, while the later
			// release still calls onPressUp.
			isPressing=false;
			if(onLongPress!=null)onLongPress();
		}
	}


}
