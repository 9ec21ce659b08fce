/*
 * Shows one player's score in the Text on the same object; GameController calls setText after each
 * score change.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScore : MonoBehaviour {
	Text textReference;
	public PlayerNumber playerNumber;

	// Use this for initialization
	void Start () {
		textReference = this.gameObject.GetComponent<Text> ();
	}

	public void setText(int intToText){
		textReference.text = intToText.ToString ();
	}
}
