/*
 * A strike aimed at one player. Until half a second after start it follows that player's position.
 * After waitBeforeLand it starts the falling animation, and 1.1 seconds later it zaps a 2 by 2
 * area: living players there go through death and respawn, Ground tiles become holes, and the
 * strike destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Thunder : MonoBehaviour {

	GameController gamecontrollerReference;
	Animator thunderAnimator;
	public PlayerNumber playerToHit;

	public bool readyToHit;
	public bool zap;
	public float waitBeforeLand = 1.5f;

	public bool makeAnimation;
	public Vector3 temporaryPosition;

	// Use this for initialization
	void Start () {
		StartCoroutine ("WaitForSetup");
		gamecontrollerReference = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ();
		thunderAnimator = this.gameObject.GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {

		// aggiorna posizione del player
		if(!readyToHit){
			foreach (GameObject P in gamecontrollerReference.allThePlayers) {
				if (P.GetComponent<Character> ().player == playerToHit) {
					Debug.LogError("Trovato");
					gameObject.transform.position = P.transform.position;
				}
			}
		}

		// Runs each frame while the flag holds, so the first WaitToHit to finish, waitBeforeLand
		// after readyToHit, sets makeAnimation.
		if (readyToHit) {
			StartCoroutine ("WaitToHit");
		}

		if (makeAnimation) {
			thunderAnimator.SetBool ("falling", true);
			StartCoroutine ("WaitForAnimation");
		}
	
		if (zap) {
			thunderAnimator.SetBool ("falling", true);

			// The area reaches one unit each way from the centre: a centre of (3, 2) covers (2, 3)
			// to (4, 1).
			Collider2D[] col = Physics2D.OverlapAreaAll (new Vector2 (transform.position.x - 1, transform.position.y + 1), new Vector2 (transform.position.x + 1, transform.position.y - 1));
			foreach (Collider2D hit in col) {
				if (hit.gameObject.tag == "Player" && !hit.gameObject.GetComponent<Character>().IsDead()) {
					gamecontrollerReference.playerDeadRespawn(hit.gameObject.GetComponent<Character>().player);
				}
				if (hit.gameObject.tag == "Ground") {
					hit.gameObject.GetComponent<Hole>().ActivateHole();
				}
			}

			Destroy(this.gameObject);
		}
	}

	public void setPlayerToHit(PlayerNumber player){
		playerToHit = player;
	}

	IEnumerator WaitForSetup(){
		yield return new WaitForSeconds (0.5f);
		readyToHit = true;
	}

	IEnumerator WaitToHit(){
		yield return new WaitForSeconds (waitBeforeLand);
		makeAnimation = true;
	}

	IEnumerator WaitForAnimation(){
		yield return new WaitForSeconds (1.1f);
		zap = true;
	}
}
