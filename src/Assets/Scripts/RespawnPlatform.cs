/*
 * A player's respawn platform. GameController turns its collider into a trigger when that player
 * revives on it; when the same player leaves, the collider turns solid again and the player is
 * marked active for scoring.
 */
using UnityEngine;

public class RespawnPlatform : MonoBehaviour {

	public PlayerNumber playerAssociated;
	BoxCollider2D colliderReference;
	GameController gameController;

	// Use this for initialization
	void Start () {
		colliderReference = this.gameObject.GetComponent<BoxCollider2D> ();
		gameController = FindObjectOfType<GameController> ();
	}

	void OnTriggerExit2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			Character character = other.gameObject.GetComponent<Character>();		// prende lo script del player dell'object
			// Other players passing through are ignored, so only the owner makes the platform
			// solid again.
			if(character.player == playerAssociated){
				colliderReference.isTrigger = false;
				switch(character.player){
				case PlayerNumber.PLAYER1:
					gameController.player1Active = true;
					break;
				case PlayerNumber.PLAYER2:
					gameController.player2Active = true;
					break;
				case PlayerNumber.PLAYER3:
					gameController.player3Active = true;
					break;
				case PlayerNumber.PLAYER4:
					gameController.player4Active = true;
					break;			
				}
			}
		}
	}

	public void setToTrigger(){
		this.colliderReference.isTrigger = true;
	}
}
