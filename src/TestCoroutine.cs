using UnityEngine;
using System.Collections;

public class TestCoroutine : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(TestC ());
		
	}

	public IEnumerator TestC()
	{		
		while(true)
		{			
			Debug.Log("xxx");
			yield return new WaitForSeconds(1f);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
