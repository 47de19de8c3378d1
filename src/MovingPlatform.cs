/*
 * Moves a platform back and forth between its start position and the MovePosition target at a
 * fixed speed, but only while the main script is not paused. OnTheMove holds the direction: false
 * heads to the end and true heads back. It flips when x and y exactly match the target, which
 * MoveTowards reaches by landing on it.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour {
	public MainEventsLog MainScript;
	public float speed;
	public Transform MovePosition;
	
	private Vector3 StartPosition;
	private Vector3 EndPosition;
	
	private bool OnTheMove;

	// Use this for initialization
	void Start () {
		StartPosition = transform.position;
		EndPosition = MovePosition.position;
	}
	
	// Physics update
	void FixedUpdate () {
		if (MainScript == null) {
			MainScript = GameObject.FindGameObjectWithTag ("MainEventLog").GetComponent<MainEventsLog>();
		}

		float step = speed * Time.deltaTime;

		if (MainScript.paused == false) {

            if (OnTheMove == false)
            {
                transform.position = Vector3.MoveTowards(transform.position, EndPosition, step);
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, StartPosition, step);
            }
            
		if (transform.position.x == EndPosition.x && transform.position.y == EndPosition.y && OnTheMove == false)
		{
			OnTheMove = true;
		}
		
		else if (transform.position.x == StartPosition.x && transform.position.y == StartPosition.y && OnTheMove == true)
		{
			OnTheMove = false;
		}
		}
	
	}
}
