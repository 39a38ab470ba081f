using UnityEngine;

public class SelfRotate : MonoBehaviour {
	public bool  running = true;
	public float rotateSpeed = 1f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(running){
			transform.Rotate(0,-Time.deltaTime*rotateSpeed,0);
		}
	}
}
