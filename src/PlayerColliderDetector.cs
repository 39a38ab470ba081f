/*
 * Sets the PlayerColliders manager's isHitTarget flag whenever a trigger contact, on entry or
 * while staying, carries the manager's targetTag; nothing here clears it.
 */
using UnityEngine;

public class PlayerColliderDetector : MonoBehaviour {
	public PlayerColliders manager;
	void OnTriggerEnter(Collider other)
	{
		if (other == null)
		{
			return;
		}
		if (other.transform.gameObject.CompareTag(manager.targetTag))
		{
			manager.isHitTarget = true;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (other == null)
		{
			return;
		}
		if (other.transform.gameObject.CompareTag(manager.targetTag))
		{
			manager.isHitTarget = true;
		}
	}
}
