/*
 * A ground tile. Once ActivateHole hides its renderer, any living player entering its trigger
 * plays the fall sound and goes through GameController's death and respawn.
 */
using UnityEngine;

public class Hole : MonoBehaviour {

	// component references
	private GameController controllerReference;

	public bool hole = false;

	// music variables
	public AudioClip fallSound;
	public float fallingTime = 1.0f;
	
	public void ActivateHole()
	{
		// The hole flag only turns on once and is not cleared anywhere in this class.
		if(!hole){
			hole = true;
			renderer.enabled = false;
		}
	}

	// Use this for initialization
	void Start () {
		controllerReference = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController>();
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player" && hole && !other.gameObject.GetComponent<Character>().IsDead()) {
			audio.PlayOneShot(fallSound);
			controllerReference.playerDeadRespawn(other.gameObject.GetComponent<Character>().player);
		}
	}
}
