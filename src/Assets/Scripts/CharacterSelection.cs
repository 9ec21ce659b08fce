using UnityEngine;
using System.Collections.Generic;

public class CharacterSelection : MonoBehaviour {
	public GameObject characterPrefab;
	
	private Vector3 initialPosition;
	
	private bool playerOne, playerTwo, playerThree, playerFour;
	
	void Start () {
		initialPosition = new Vector3(0f, 0f, 0f);
		ObjectPoolExtensions.CreatePool(characterPrefab, 4);
		PlayerPrefs.SetInt("actualLevel", Application.loadedLevel);
	}
	
	void Update () {
		if (Input.GetKey(KeyCode.W) && !playerOne) {
			ObjectPoolExtensions.Spawn(characterPrefab, initialPosition).GetComponent<Character>().player = PlayerNumber.PLAYER1;
			playerOne = true;
		} 
		if (Input.GetKey(KeyCode.UpArrow) && !playerTwo) {
			ObjectPoolExtensions.Spawn(characterPrefab, initialPosition).GetComponent<Character>().player = PlayerNumber.PLAYER2;
			playerTwo = true;
		} 
		if (Input.GetKey(KeyCode.Keypad8) && !playerThree) {
			ObjectPoolExtensions.Spawn(characterPrefab, initialPosition).GetComponent<Character>().player = PlayerNumber.PLAYER3;
			playerThree = true;
		} 
		if (Input.GetKey(KeyCode.I) && !playerFour) {
			ObjectPoolExtensions.Spawn(characterPrefab, initialPosition).GetComponent<Character>().player = PlayerNumber.PLAYER4;
			playerFour = true;
		} 

	}
	
	public void dontDestroy() {
		List<GameObject> charactersToNotDestroy = ObjectPoolExtensions.GetSpawned(characterPrefab);
		foreach (GameObject gameObject in charactersToNotDestroy) {
        	DontDestroyOnLoad(gameObject);
    	}
	}
}
