/*
 * At start, adds a PlayerColliderDetector to each of the four limb objects and sets each
 * detector's manager to this component. Disable calls RemoveComponent<BoxCollider> on those four
 * limbs and on every entry of hitColliders.
 */
using jalriNor.Unity.GameObjects;
using UnityEngine;
public class PlayerColliders : MonoBehaviour {
	public bool isHitTarget;
	public string targetTag;
	public GameObject colliderLeftFoot;
	public GameObject colliderRightFoot;
	public GameObject colliderLeftHand;
	public GameObject colliderRightHand;
	public GameObject[] hitColliders;
	void Start()
	{
		AddDetector(colliderLeftFoot);
		AddDetector(colliderRightFoot);
		AddDetector(colliderLeftHand);
		AddDetector(colliderRightHand);
	}
	void AddDetector(GameObject colliderObject)
	{
		// Unity's AddComponent attaches a new detector on each call, so calling AddDetector twice
		// on one object would give it two detectors.
		var detector = colliderObject.AddComponent<PlayerColliderDetector>();
		detector.manager = this;
	}

	public void Disable() {
		colliderLeftFoot.RemoveComponent<BoxCollider>();
		colliderRightFoot.RemoveComponent<BoxCollider>();
		colliderLeftHand.RemoveComponent<BoxCollider>();
		colliderRightHand.RemoveComponent<BoxCollider>();
		for (int i = 0; i < hitColliders.Length; i++)
		{
		    hitColliders[i].RemoveComponent<BoxCollider>();
		}
	}
}
