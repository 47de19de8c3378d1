/*
 * Hides its own marker mesh at start and, when a Player-tagged collider enters, records itself as
 * that player's active checkpoint.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
    public MeshRenderer MyMeshrenderer;

    // Use this for initialization
    void Start() {
        MyMeshrenderer.enabled = false;
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Player") {
            other.GetComponent<NinjaMovementScript>().ActiveCheckpoint = gameObject;
        }
    }

}
