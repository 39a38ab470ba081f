/*
 * Slides a finger hint back and forth along the x of its UIAnchor offset. Each Set method
 * activates the object, picks one of three start and end pairs, places the anchor at the start and
 * heads right. Update then moves the offset 0.2 units per second and reverses at either end, while
 * y keeps the pair's fixed value. Turning runOnlyOnce off lets the anchor keep applying the
 * changing offset.
 */
using UnityEngine;

public class FingerMove : MonoBehaviour {

    UIAnchor anchor;
	Vector3 startPos;
	Vector3 endPos;
	float speed = 0.2f;

    Vector2 rotateStart = new Vector2(0.05f, -0.1f);
    Vector2 rotateEnd = new Vector2(0.3f, -0.1f);

    Vector2 rotateLeftStart = new Vector2(-0.35f, -0.1f);
    Vector2 rotateLeftEnd = new Vector2(-0.2f, -0.1f);
    
    Vector2 moveStart = new Vector2(-0.33f, -0.43f);
    Vector2 moveEnd = new Vector2(-0.18f, -0.43f);

	bool isRightForward = true;
    
    void Awake()
    {
        anchor = GetComponent<UIAnchor>();
        anchor.runOnlyOnce = false;
    }

	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {
		if(isRightForward){
            anchor.relativeOffset.x += speed * Time.deltaTime;
            // With start 0.05 and end 0.3, one leg takes about 1.25 seconds at this speed.
            if (anchor.relativeOffset.x >= endPos.x)
            {
                isRightForward = false;
            }
		}else
		{
            anchor.relativeOffset.x -= speed * Time.deltaTime;
            if (anchor.relativeOffset.x <= startPos.x)
            {
                isRightForward = true;
            }
		}
	}

	public void SetRotate(){
        gameObject.active = true;

        startPos = rotateStart;
        endPos = rotateEnd;
		anchor.relativeOffset = startPos;
		isRightForward = true;
	}

    public void SetLeftRotate()
    {
        gameObject.active = true;

        startPos = rotateLeftStart;
        endPos = rotateLeftEnd;
        anchor.relativeOffset = startPos;
        isRightForward = true;
    }

	public void SetMove(){
		gameObject.active = true;
        startPos = moveStart;
        endPos = moveEnd;
        anchor.relativeOffset = startPos;
		isRightForward = true;
	}

	public void Hide(){
		gameObject.active = false;
	}
}
