/*
 * A trigger that replaces a touching player with a pooled copy of playerPrefab at an offset. The
 * copy keeps the old player number, gets playerName, is kept across scene loads, and the old
 * object is recycled.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour {

	public GameObject playerPrefab;
	public float xOffset;
	public float yOffset;
	public string playerName;
	// Use this for initialization
	void Start () {
		playerPrefab.CreatePool();
	}

	private void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Player") {
			GameObject GO = playerPrefab.Spawn (new Vector3(transform.position.x + xOffset,transform.position.y + yOffset));
			GO.GetComponent<Character> ().player = other.GetComponent <Character>().player;
			GO.GetComponent<Character> ().characterName = playerName;
			DontDestroyOnLoad (GO);
			other.Recycle();
		}
	}
}
