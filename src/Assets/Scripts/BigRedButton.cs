/*
 * Runs a timed wheel of five arena events. After a wait the button becomes pressable, and
 * ChangeChoice steps currentChoice every interval seconds while showing that choice's name and
 * icon. A press, from key 7 or automatically once counterAlone reaches 100, locks in the choice.
 * useButton then stops the cycling, resets the idle counter, restarts the wait, hides the text
 * three seconds later and runs the event through callEffect. currentChoice is the shared index
 * that the text and the effect both read: 0 Swap All, 1 Change Arena, 2 Crazy Boulder, 3 Flip
 * Screen, 4 Thunderstorm.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BigRedButton : MonoBehaviour {

	private GameController gamecontrollerReference;
	public GameObject iconChange;
	public GameObject iconFlip;
	public GameObject iconSwap;
	public GameObject iconBoulder;
	public GameObject iconThunder;
	private GameObject mainCameraReference;
	/// <summary>
	/// Set true when a wait ends and false on each press, so Update fires useButton at most once
	/// per window.
	/// </summary>
	public bool canBePressed = false;
	
	public float secondsToWait1 = 30f;
	public float secondsToWait2 = 15f;
	public float secondsToWait3 = 10f;
	public float secondsToWait;
	public float interval = 0.5f;
	
	/// <summary>
	/// Seconds since the last press or since Start, counted by WaitForOneSecond. Once it reaches
	/// 100, the button fires by itself as soon as it is pressable.
	/// </summary>
	public int counterAlone = 0;
	public int currentChoice = 0;
	public AudioClip buttonActivationSound;
	public AudioClip swapAllSound;
	public AudioClip flipScreenSound;
	public AudioClip changeArenaSound;
	public GameObject prefabBoulder;
	public GameObject prefabThunder;
	public Transform boulderSpawnPoint;
	public int terrainIndex = 0;
	public GameObject[] Terrains;

	public float flipDuration;
	
	private Text fortuneWheelReference;

	// Use this for initialization
	void Start () {
		gamecontrollerReference = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();	
		fortuneWheelReference = GameObject.FindGameObjectWithTag("FortuneWheel").GetComponent<Text>();
		mainCameraReference = GameObject.FindGameObjectWithTag("MainCamera");
		iconChange = GameObject.FindGameObjectWithTag("IconChange");
		iconFlip = GameObject.FindGameObjectWithTag("IconFlip");
		iconSwap = GameObject.FindGameObjectWithTag("IconSwap");
		iconBoulder = GameObject.FindGameObjectWithTag("IconBoulder");
		iconThunder = GameObject.FindGameObjectWithTag("IconThunder");
		deactivateIcons();
		fortuneWheelReference.enabled = false;
		// StartCoroutine runs WaitForPression up to its first yield immediately, so its
		// WaitForSeconds is built with secondsToWait3. With the defaults the first window opens
		// after 10 seconds, and only later waits use the 30 set just below.
		secondsToWait = secondsToWait3;
		StartCoroutine ("WaitForPression");
		secondsToWait = secondsToWait1;
		StartCoroutine ("WaitForOneSecond");
		
	}
	
	// Update is called once per frame
	void Update () {
		if (canBePressed) {
				if (Input.GetKey (KeyCode.Alpha7) || counterAlone >= 100) {
				useButton ();
				}
		}
	}
	
	private IEnumerator WaitForPression() {
        	yield return new WaitForSeconds(secondsToWait);
        	canBePressed = true;
			StartCoroutine("ChangeChoice");
			fortuneWheelReference.enabled = true;
	}

	/// <summary>
	/// Restarts itself every second, so the counter grows for the object's whole life and only
	/// useButton resets it.
	/// </summary>
	private IEnumerator WaitForOneSecond() {
		yield return new WaitForSeconds(1);
		counterAlone += 1;
		StartCoroutine("WaitForOneSecond");
	}
	
	/// <summary>
	/// Steps currentChoice through 0 to 4 and wraps, so 4 becomes 0. It reschedules itself only
	/// while pressable, and useButton also stops it by name, which freezes the shown choice on the
	/// pressed one.
	/// </summary>
	private IEnumerator ChangeChoice() {
		yield return new WaitForSeconds(interval);
		if (currentChoice+1 >= 5) {
			currentChoice = 0;
		} else {
			currentChoice += 1;
		}
		if (canBePressed) {
			StartCoroutine("ChangeChoice");
		}
		setTextOfWheel(currentChoice);
	}
	
	private IEnumerator WaitToSetOffText() {
		yield return new WaitForSeconds(3f);
		fortuneWheelReference.enabled = false;
				deactivateIcons();

	}
	
	/// <summary>
	/// Lowers the wait one step per call. The 15 check runs first, so with the defaults 30 goes to
	/// 15 and 15 goes to 10 on separate calls; the reverse order would jump from 30 straight to 10.
	/// Any other value, including 10, is left unchanged. The change applies from the next press,
	/// because a running WaitForSeconds already holds its time.
	/// </summary>
	public void changeStack() {
		if (secondsToWait == secondsToWait2) {
			secondsToWait = secondsToWait3;
		}
		if (secondsToWait == secondsToWait1) {
			secondsToWait = secondsToWait2;
		}	
	}
	
	public void useButton() {
		if (buttonActivationSound != null) {
			audio.PlayOneShot(buttonActivationSound);
		}
		canBePressed = false;
		StopCoroutine("ChangeChoice");
		counterAlone = 0;
		// The new wait reads secondsToWait now, so changeStack calls made before this point
		// shorten the next window.
		StartCoroutine ("WaitForPression");
		Debug.LogError ("Bottone Premuto!");
		setTextOfWheel(currentChoice);
		StartCoroutine ("WaitToSetOffText");
		callEffect();
	}
	
	/// <summary>
	/// Shows the name of a choice and enables only its icon. A number outside 0 to 4 clears the
	/// text and leaves the icons as they are.
	/// </summary>
	public void setTextOfWheel(int number) {
		switch (number) {
			case 4:
				fortuneWheelReference.text = "Thunderstorm";
				deactivateIcons();
				iconThunder.GetComponent<Image>().enabled = true;
				break;
			case 0:
				fortuneWheelReference.text = "Swap All";
				deactivateIcons();
				iconSwap.GetComponent<Image>().enabled = true;
				break;
			case 1:
				fortuneWheelReference.text = "Change Arena";
				deactivateIcons();
				iconChange.GetComponent<Image>().enabled = true;
				break;
			case 2:
				fortuneWheelReference.text = "Crazy Boulder";
				deactivateIcons();
				iconBoulder.GetComponent<Image>().enabled = true;
				break;
			case 3:
				fortuneWheelReference.text = "Flip Screen";
				deactivateIcons();
				iconFlip.GetComponent<Image>().enabled = true;
				break;
			default:
				fortuneWheelReference.text = string.Empty;
				break;
		}
	}
	
	/// <summary>
	/// Runs the event for currentChoice and shows only its icon. Any value outside 0 to 4 does
	/// nothing.
	/// </summary>
	public void callEffect() {
		if (currentChoice == 0) {
			callSwapAll ();
			deactivateIcons();
			iconSwap.GetComponent<Image>().enabled = true;

		}
		if (currentChoice == 1) {
			ChangeArena ();
			deactivateIcons();
			iconChange.GetComponent<Image>().enabled = true;

		}
		if (currentChoice == 2) {
			spawnBoulder ();
			deactivateIcons();
			iconBoulder.GetComponent<Image>().enabled = true;
		}
		if (currentChoice == 3) {
			flipScreen ();
			deactivateIcons();
			iconFlip.GetComponent<Image>().enabled = true;

		}
		if (currentChoice == 4) {
			castThunderstorm ();
			deactivateIcons();
			iconThunder.GetComponent<Image>().enabled = true;

		}
	}
	
	private void spawnBoulder () {
		Instantiate (prefabBoulder, boulderSpawnPoint.transform.position, boulderSpawnPoint.transform.rotation);
	}
	
	/// <summary>
	/// Spawns one thunder at the button's position for each entry in allThePlayers, and gives it
	/// that entry's Character player number as its target.
	/// </summary>
	private void castThunderstorm() {
		foreach (GameObject i in gamecontrollerReference.allThePlayers) {
			GameObject thunder = Instantiate (prefabThunder, this.gameObject.transform.position, this.gameObject.transform.rotation) as GameObject;
			thunder.GetComponent<Thunder>().setPlayerToHit(i.GetComponent<Character>().player);
		}
	}
	
	private void flipScreen() {
		if (flipScreenSound != null) {
			audio.PlayOneShot(flipScreenSound);
		}
		// A 180 degree turn about z shows the view upside down. FlipDuration applies the same turn
		// after flipDuration seconds to restore it.
		mainCameraReference.transform.Rotate (new Vector3(0,0,180));
		StartCoroutine("FlipDuration");

	}
	
	private void callSwapAll() {
		if (swapAllSound != null) {
			audio.PlayOneShot(swapAllSound);
		}
		// All four positions are read before any is written, so each assignment below uses a
		// pre-swap position. This needs at least four entries in allThePlayers.
		Vector3 position0 = gamecontrollerReference.allThePlayers[0].transform.position;
		Vector3 position1 = gamecontrollerReference.allThePlayers[1].transform.position;
		Vector3 position2 = gamecontrollerReference.allThePlayers[2].transform.position;
		Vector3 position3 = gamecontrollerReference.allThePlayers[3].transform.position;
		// An active flag moves a player into the previous one's old spot in a ring: index 1 takes
		// 0's, 2 takes 1's, 3 takes 2's and 0 takes 3's. Note that player1Active governs index 1
		// and player4Active governs index 0. When the flag is off, the player is instead mirrored
		// through the origin, so (2, 3) becomes (-2, -3, 0).
		if (gamecontrollerReference.player1Active) {
			gamecontrollerReference.allThePlayers[1].transform.position =  position0;
		} else {
			gamecontrollerReference.allThePlayers[1].transform.position =  new Vector3 (-gamecontrollerReference.allThePlayers[1].transform.position.x,
			                                                                            -gamecontrollerReference.allThePlayers[1].transform.position.y, 0);
		}
		if (gamecontrollerReference.player2Active) {
			gamecontrollerReference.allThePlayers[2].transform.position =  position1;
		}else {
			gamecontrollerReference.allThePlayers[2].transform.position =  new Vector3 (-gamecontrollerReference.allThePlayers[2].transform.position.x,
			                                                                            -gamecontrollerReference.allThePlayers[2].transform.position.y, 0);
		}
		if (gamecontrollerReference.player3Active) {
			gamecontrollerReference.allThePlayers[3].transform.position =  position2;
		}else {
			gamecontrollerReference.allThePlayers[3].transform.position =  new Vector3 (-gamecontrollerReference.allThePlayers[3].transform.position.x,
			                                                                            -gamecontrollerReference.allThePlayers[3].transform.position.y, 0);
		}
		if (gamecontrollerReference.player4Active) {
			gamecontrollerReference.allThePlayers[0].transform.position =  position3;
		} else {
			gamecontrollerReference.allThePlayers[0].transform.position =  new Vector3 (-gamecontrollerReference.allThePlayers[0].transform.position.x,
			                                                                            -gamecontrollerReference.allThePlayers[0].transform.position.y, 0);
		}
		
	}
	
	/// <summary>
	/// Turns off the current terrain and turns on the next one, wrapping; with three terrains,
	/// index 2 goes back to 0. Terrains must not be empty.
	/// </summary>
	private void ChangeArena() {
		if (changeArenaSound != null) {
			audio.PlayOneShot(changeArenaSound);
		}
		GameObject toSetInactive = Terrains[terrainIndex];
		toSetInactive.SetActive(false);
		terrainIndex += 1;
		if (terrainIndex >= Terrains.Length) {
			terrainIndex = 0;
		}
		toSetInactive = Terrains[terrainIndex];
		toSetInactive.SetActive(true);
	}
	
	private IEnumerator FlipDuration() {
		yield return new WaitForSeconds(flipDuration);
		mainCameraReference.transform.Rotate (new Vector3(0,0,180));
	}

	public void deactivateIcons() {
		iconFlip.GetComponent<Image>().enabled = false;
		iconChange.GetComponent<Image>().enabled = false;
		iconSwap.GetComponent<Image>().enabled = false;
		iconBoulder.GetComponent<Image>().enabled = false;
		iconThunder.GetComponent<Image>().enabled = false;
	}



}
