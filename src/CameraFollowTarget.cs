using UnityEngine;

/// <summary>
/// Keeps the camera on the ninja's x. It stops when the player dies and follows again once the
/// ninja is back in play.
/// </summary>
public class CameraFollowTarget : MonoBehaviour {
	private NinjaMovementScript Target;
	private bool Following = true;

	void Awake () {
		Target = GameObject.FindGameObjectWithTag("Player").GetComponent<NinjaMovementScript>();
	}

	void Update () {
		if (Target.ingame) {
			Following = true;
		}
		if (Following) {
			transform.position = new Vector3(Target.transform.position.x, transform.position.y, transform.position.z);
		}
	}

	public void PlayerDied () {
		Following = false;
	}
}
