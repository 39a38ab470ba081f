using UnityEngine;

public class SortingOrderUtil : MonoBehaviour {

	public int sortingOrder;

	// Use this for initialization
	void Awake () {
		renderer.sortingOrder = sortingOrder;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
