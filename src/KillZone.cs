/*
 * An invisible hazard that hides its mesh at start. On collision with the Player-tagged object, it
 * looks up the player script once and kills the player with code 1.
 */
using UnityEngine;

public class KillZone : MonoBehaviour {
	public GameObject CheckPoint;
	public MeshRenderer MyMeshrenderer;

	private NinjaMovementScript NinjaScript;

	// Use this for initialization
	void Start () {
		MyMeshrenderer.enabled = false;
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == "Player") {
			if(NinjaScript == null) {
				NinjaScript = GameObject.FindGameObjectWithTag("Player").GetComponent<NinjaMovementScript>();
			}
			
			NinjaScript.NinjaDies(1);
		}
	}
}
