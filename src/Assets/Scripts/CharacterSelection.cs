/*
 * Lets up to four players join by pressing their own up key (W, Up Arrow, keypad 8 or I). The
 * first press spawns a pooled character at the origin with that player number, and a flag stops
 * repeat spawns. dontDestroy keeps every spawned character across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterSelection : MonoBehaviour {
	public GameObject characterPrefab;
	
	private Vector3 initialPosition;
	
	private bool playerOne, playerTwo, playerThree, playerFour;
	
	void Start () {
		initialPosition = new Vector3(0f, 0f, 0f);
		// The pool is prepared before Update can spawn from it, and the current level index is
		// saved under actualLevel.
		characterPrefab.CreatePool(4);
		PlayerPrefs.SetInt("actualLevel", Application.loadedLevel);
	}
	
	void Update () {
		if (Input.GetKey(KeyCode.W) && !playerOne) {
			characterPrefab.Spawn(initialPosition).GetComponent<Character>().player = PlayerNumber.PLAYER1;
			playerOne = true;
		} 
		if (Input.GetKey(KeyCode.UpArrow) && !playerTwo) {
			characterPrefab.Spawn(initialPosition).GetComponent<Character>().player = PlayerNumber.PLAYER2;
			playerTwo = true;
		} 
		if (Input.GetKey(KeyCode.Keypad8) && !playerThree) {
			characterPrefab.Spawn(initialPosition).GetComponent<Character>().player = PlayerNumber.PLAYER3;
			playerThree = true;
		} 
		if (Input.GetKey(KeyCode.I) && !playerFour) {
			characterPrefab.Spawn(initialPosition).GetComponent<Character>().player = PlayerNumber.PLAYER4;
			playerFour = true;
		} 

	}
	
	public void dontDestroy() {
		List<GameObject> charactersToNotDestroy = characterPrefab.GetSpawned();
		foreach (GameObject gameObject in charactersToNotDestroy) {
        	DontDestroyOnLoad(gameObject);
    	}
	}
}
