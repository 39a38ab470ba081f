/*
 * Keeps a health slider in step with damage. Hitted sets the fill, restores the saved scale and
 * restarts a countdown that shrinks the bar to zero after showDuration seconds when autoHide is
 * on. Awake must run first, since it caches the slider and the scale.
 */
using System.Collections;
using UnityEngine;

public class BloodBar : MonoBehaviour {

    UISlider slider;

	float t = 0;
	public bool autoHide = true;
	public float showDuration = 3;

    Vector3 originScale;

	void Awake(){
        slider = GetComponent<UISlider> ();
        slider.value = 1;
        originScale = transform.localScale;
        if (originScale.x == 0)
        {
            originScale = Vector3.one;
        }
	}

	void Start(){
		
	}

	public void Hitted (int curHealth, int totalHealth) {
        // The 1f multiply avoids integer division, so 30 of 120 gives 0.25 rather than 0.
        slider.value = curHealth*1f/totalHealth;

        transform.localScale = originScale;
        if (transform.localScale.x == 0) {
			transform.localScale = Vector3.one;
		}

        // Dropping the pending countdown makes each hit restart the full showDuration wait.
        StopAllCoroutines();
        if (autoHide && gameObject.active)
        {
            StartCoroutine(HittedC());
        }

        if (curHealth <= 0)
        {
            transform.localScale = Vector3.zero;
        }
	}

    public void Hide()
    {
        transform.localScale = Vector3.zero;
    }

    public void Dead()
    {
        transform.position = Vector3.zero;
    }

	IEnumerator HittedC(){
		yield return new WaitForSeconds (showDuration);
		Hide();
	}
	
	public UISprite GetForSprite(){
		return slider.foregroundWidget.GetComponent<UISprite>();
	}
}
