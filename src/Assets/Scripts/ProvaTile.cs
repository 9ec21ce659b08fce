using UnityEngine;

public class ProvaTile : MonoBehaviour {

	public CenterTile tileProva;
	private bool fatto;
	
	// Update is called once per frame
	void Update () {

		//This is just for debug
		if(!fatto) {
			// This runs once, on the first frame, and tileProva must be assigned or it throws.
			tileProva.changeState();
			fatto = true;
		}

	}
}
