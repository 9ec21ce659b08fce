/*
 * Loads nextScene when the 7 key is pressed.
 */
using UnityEngine;

public class CreditsBack : MonoBehaviour {

	public string nextScene;
	void Update (){
		if (Input.GetKeyDown (KeyCode.Alpha7)) {
			Application.LoadLevel (nextScene);
		}
	}
}
