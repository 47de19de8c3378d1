using UnityEngine;

/// <summary>
/// The player's ninja. While in play it runs to the right, jumps on a tap from the ground and, with
/// DoubleJump, once more in the air. Pickups, kills and deaths go to MainEventsLog.
/// </summary>
public class NinjaMovementScript : MonoBehaviour {
	public bool ingame;
	public bool DoubleJump;
	public GameObject ActiveCheckpoint;

	public float RunSpeed = 8f;
	public float JumpSpeed = 12f;

	private MainEventsLog MainScript;
	private Vector3 StartPosition;
	private int JumpsLeft;

	void Awake () {
		MainScript = GameObject.FindGameObjectWithTag("MainEventLog").GetComponent<MainEventsLog>();
		StartPosition = transform.position;
	}

	// FixedUpdate, because of physics update
	void FixedUpdate () {
		// Out of play the ninja stops running.
		rigidbody2D.velocity = new Vector2(ingame ? RunSpeed : 0, rigidbody2D.velocity.y);
	}

	void Update () {
		if (ingame && JumpsLeft > 0 && Input.GetMouseButtonDown(0)) {
			JumpsLeft--;
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, JumpSpeed);
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		// A contact whose normal points up is a landing.
		if (coll.contacts[0].normal.y > 0.5f) {
			Landed();
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Gold") {
			MainScript.PlayerCollectedGold();
			Destroy(other.gameObject);
		}
		if (other.tag == "Gem") {
			MainScript.PlayerCollectedGem();
			Destroy(other.gameObject);
		}
	}

	void Landed () {
		JumpsLeft = DoubleJump ? 2 : 1;
	}

	public void KillEnemy () {
		MainScript.Kill();
	}

	// The stomp gives the jumps back, as a landing does.
	public void NinjaKilledEnemy () {
		Landed();
	}

	/// <summary>
	/// Cause 1 is a fall into a kill zone, 2 a death by a spirit. Only a ninja in play can die.
	/// </summary>
	public void NinjaDies (int cause) {
		if (!ingame) {
			return;
		}
		if (cause == 1) {
			MainScript.Fall();
		}
		if (cause == 2) {
			MainScript.KilledBySpirit();
		}
		MainScript.PlayerDied();
	}

	public void NinjaResurrected () {
		transform.position = ActiveCheckpoint != null ? ActiveCheckpoint.transform.position : StartPosition;
		rigidbody2D.velocity = new Vector2(0, 0);
	}
}
