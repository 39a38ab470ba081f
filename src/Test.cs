/*
 * Debug input for a ragdoll. R calls StartRagdoll with no bodies or force, and M blends back to
 * Mecanim. Left or right click casts a ray from the mouse up to 120 units against the manager's
 * active and inactive collider layers. The hit body part's index and the ray direction scaled by
 * hitForce then feed a hit reaction or a ragdoll.
 */
using UnityEngine;
using MLSpace;

public class Test : MonoBehaviour {

	RagdollManager ragdollManager;

	public float hitForce = 16;
	// Use this for initialization
	void Start () {
		ragdollManager = GetComponent<RagdollManager>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.R))
		{
			ragdollManager.StartRagdoll(null,null);
		}

		if(Input.GetKeyDown(KeyCode.M))
		{
			ragdollManager.BlendToMecanim();
		}

		if(Input.GetMouseButtonDown(0))
		{
			doHitReaction();
		}

		if(Input.GetMouseButtonDown(1))
		{
			doRagdoll();
		}

	}

	void doHitReaction()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		int layerMask = LayerMask.GetMask(new string[]{ragdollManager.activeColLayerName,ragdollManager.inactiveColLayerName});

		RaycastHit hit;

		if(Physics.Raycast(ray,out hit,120,layerMask))
		{
			BodyColliderScript colScript = hit.collider.GetComponent<BodyColliderScript>();

			// The one-element array limits the effect to the body part that was clicked.
			int[] ragdollBodies = new int[]{colScript.index};
			ragdollManager.StartHitReaction(ragdollBodies,ray.direction*hitForce);
		}
	}

	void doRagdoll()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		int layerMask = LayerMask.GetMask(new string[]{ragdollManager.activeColLayerName,ragdollManager.inactiveColLayerName});
		
		RaycastHit hit;

		if(Physics.Raycast(ray,out hit,120,layerMask))
		{
			BodyColliderScript colScript = hit.collider.GetComponent<BodyColliderScript>();
			
			int[] ragdollBodies = new int[]{colScript.index};
			ragdollManager.StartRagdoll(ragdollBodies,ray.direction*hitForce);
		}
	}
}
