/*
 * A flying enemy that wakes when the player comes within a set distance and then homes in on the
 * player each physics step, turning its sprite to face them. Distance is polled twice a second by
 * a repeating invoke instead of every frame, and waking or sleeping switches its particle trail on
 * or off. A hit from above kills it: the player is bounced upward, the player script is told, and
 * the enemy destroys itself shortly after. Any other contact with the player kills the player
 * instead.
 */
using UnityEngine;

public class Enemy_FlyingA : MonoBehaviour {
	//Public
	public float speed;

	private NinjaMovementScript PlayerScript;
	private float AwakeDistance = 10f;
	private bool EnemyAwake;
	private bool EnemyDead;
	public Animator AnimatorController;

    public GameObject MySpriteOBJ;
    private Vector3 MySpriteOriginalScale;

    public ParticleSystem ParticleTrail;

    public AudioSource EnemyDiesAudio;


	// Use this for initialization
	void Start () {
		PlayerScript = GameObject.FindGameObjectWithTag ("Player").GetComponent<NinjaMovementScript>();

		InvokeRepeating ("CheckPlayerDistance", 0.5f, 0.5f);

        MySpriteOriginalScale = MySpriteOBJ.transform.localScale;
        // The sprite starts mirrored on x. FixedUpdate later turns it toward the player, using the
        // stored original scale.
        MySpriteOBJ.transform.localScale = new Vector3(MySpriteOBJ.transform.localScale.x * -1, MySpriteOBJ.transform.localScale.y, 1);
        
        ParticleTrail.emissionRate = 0f;
	}
	
	// FixedUpdate, because of physics update
	void FixedUpdate () {
        // Velocity is zeroed every step so physics forces do not drift the enemy. Its movement
        // comes only from MoveTowards below.
        rigidbody2D.velocity = new Vector2(0, 0);

        if (EnemyAwake && !EnemyDead && PlayerScript.ingame == true) {
			float step = speed * Time.deltaTime;

			transform.position = Vector3.MoveTowards (transform.position, PlayerScript.transform.position, step);

            // A positive x scale is flipped negative when the player is to the left. A negative
            // one is set back to the original when the player is to the right.
            if (MySpriteOBJ.transform.localScale.x > 0) {
                if (transform.position.x > PlayerScript.transform.position.x) {
                    MySpriteOBJ.transform.localScale = new Vector3(MySpriteOriginalScale.x * -1, MySpriteOBJ.transform.localScale.y, 1);
                }     
            }

            if (MySpriteOBJ.transform.localScale.x < 0)
            {
                if (transform.position.x < PlayerScript.transform.position.x)
                {
                    MySpriteOBJ.transform.localScale = new Vector3(MySpriteOriginalScale.x, MySpriteOBJ.transform.localScale.y, 1);
                }
            }
		}

		AnimatorController.SetBool ("Awake", EnemyAwake);
		AnimatorController.SetBool ("Dead", EnemyDead);
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == "Player" && EnemyDead == false) {
			// Only a contact whose normal has y below -0.35 counts as a stomp from above. Any
			// other contact falls to the else branch and kills the player with code 2.
			if(coll.contacts[0].normal.x > -1 && coll.contacts[0].normal.x < 1 && coll.contacts[0].normal.y < -0.35f) {
                if (EnemyDiesAudio != null) {
                    EnemyDiesAudio.Play();
                }

                ParticleTrail.emissionRate = 0f;

				coll.rigidbody.AddForce(new Vector2(0, 1500));
				rigidbody2D.AddForce(new Vector2(0, -200));

				EnemyDead = true;
				Debug.Log ("Monster died");

                PlayerScript.KillEnemy();

				// Destruction waits 0.15 s. Meanwhile EnemyDead stops further hits and lets the
				// animator show the dead state.
				Invoke("iDied", 0.15f);
			}
			else {
                PlayerScript.NinjaDies(2);
			}
		}
	}

	void iDied() {
        PlayerScript.NinjaKilledEnemy();
		Destroy (gameObject);
	}



	// Check is Player near enemy or not.
	// Used with InvokeRepeating, for safe performance, because of Vector3.Distance is expensive function, call each frame.
	void CheckPlayerDistance() {
		// Both branches also test the current state, so the trail rate changes only on a wake or
		// sleep transition.
		if (Vector3.Distance (transform.position, PlayerScript.transform.position) <= AwakeDistance && EnemyAwake == false) {
			EnemyAwake = true;
            ParticleTrail.emissionRate = 15f;
		}
		else if (Vector3.Distance(transform.position, PlayerScript.transform.position) > AwakeDistance && EnemyAwake == true) {
			EnemyAwake = false;
            ParticleTrail.emissionRate = 0f;
        }
	}
}
