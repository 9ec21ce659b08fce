/*
 * Runs a timed match. Start gathers the players sorted by player number, finds the button, timer,
 * game-over text and FinalScore, then starts a one-second coroutine that counts gameTime down,
 * scores active living players with the current multiplier, raises the multiplier at two
 * thresholds and ends the match. Hazards call playerDeadRespawn, which parks the player and, after
 * timeToRespawn, calls it again to move the player to its respawn point. The playerNActive flags
 * are cleared on death and set again by RespawnPlatform when the player leaves its platform, so
 * scoring resumes only then.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	// References
	public BigRedButton bigRedButtonReference;			// da invocare per cambiare il power-up, attualmente lasciato expolicit per la scena di test
	private PlayerNumber playerSelection;				// salva il player da trasportare
	public GameObject[] allThePlayers;					// Array di player (viene riempito runtime)
	public Canvas canvasReference;						// Da qui si prendono le refence per spostare gli elementi della grafica
	public Transform[] respawnPoints;					// Reference dei respawn points (per ogni player un respawn point)
	public RespawnPlatform[] allThePlatforms;

	// game component reference
	public Timer timerReference;						// da abbinare il gameobject del timer
	public Text gameOverReference;						// da abbinare al text per il gameover
	public PlayerScore[] scoreDisplays;
	public FinalScore finalScoreReference;

	// time and score variables
	public float timeToRespawn = 5;				// tempo necessario per spawnare un player
	public int gameTime = 10;							// dimensione della partita in secondi
	public int[] playersScores = new int[4];			// vettore per salvare lo score dei player
	public int scoreMultiplier = 1;						// moltiplicatore per aumentare lo score

	// variabili del boost
	public int firstMultiplier;
	public int secondMultiplier;
	public int thirdMultiplier;
	public int firstStack;
	public int secondStack;
	public bool firstStackDone = false;
	public bool secondStackDone = false;

	// miscellaneous variables
	public bool gameEnded = false;
	private bool endMenu = false;

	// character references
	public Character characterReference1;
	public Character characterReference2;
	public Character characterReference3;
	public Character characterReference4;
	public bool player1Active = false;
	public bool player2Active = false;
	public bool player3Active = false;
	public bool player4Active = false;

	// sounds
	public AudioClip endingTimerSound;
	public AudioClip defeatedSound;
	public AudioClip respawnSound;
	public AudioClip endWhistleSound;

	// scene variables
	public string nextScene;

	// Use this for initialization
	void Start () {
		allThePlayers = GameObject.FindGameObjectsWithTag("Player");
		// Sorts the found players by player number, so the array indices used in increaseScore
		// follow that order.
		System.Array.Sort(allThePlayers, (a, b) => a.GetComponent<Character>().player.CompareTo(b.GetComponent<Character>().player));
		bigRedButtonReference = (GameObject.FindGameObjectWithTag("BRB")).GetComponent<BigRedButton>();
		finalScoreReference = GameObject.FindGameObjectWithTag ("FinalScore").GetComponent<FinalScore>();
		// Caches each player's Character by player number; a number with no player leaves its
		// reference null.
		foreach (GameObject player in allThePlayers) {
			if (player.gameObject.GetComponent<Character>().player == PlayerNumber.PLAYER1) {
				characterReference1 = player.gameObject.GetComponent<Character>();
			}
			if (player.gameObject.GetComponent<Character>().player == PlayerNumber.PLAYER2) {
				characterReference2 = player.gameObject.GetComponent<Character>();
			}
			if (player.gameObject.GetComponent<Character>().player == PlayerNumber.PLAYER3) {
				characterReference3 = player.gameObject.GetComponent<Character>();
			}
			if (player.gameObject.GetComponent<Character>().player == PlayerNumber.PLAYER4) {
				characterReference4 = player.gameObject.GetComponent<Character>();
			}
		}

		timerReference = GameObject.FindGameObjectWithTag("GameTimer").GetComponent<Timer>();
		timerReference.totalTime = gameTime;
		gameOverReference = GameObject.FindGameObjectWithTag("GameOverText").GetComponent<Text>();
		StartCoroutine("DecreaseOneSecond");

		for (int i = 0; i < 4; i++) {
			playersScores[i] = 0;
		}

		// Scoring starts with firstMultiplier; DecreaseOneSecond switches to secondMultiplier and
		// then thirdMultiplier as time runs down.
		scoreMultiplier = firstMultiplier;
	}
	
	// Update is called once per frame
	void Update () {

		// gameOver text
		if (gameEnded) {
			gameOverReference.enabled = true;
		}
	}

	// functions for scores
	void increaseScore()
	{
		// A player gains scoreMultiplier points per tick only if it is in the sorted array, alive
		// and marked active, and its matching PlayerScore display is then updated. With a
		// multiplier of 2, a player active for 3 ticks gains 6.
		if (allThePlayers.Length >= 1 && allThePlayers[0] != null && !allThePlayers[0].GetComponent<Character>().IsDead() && player1Active) {
			playersScores[0] += (1*scoreMultiplier);
			foreach(PlayerScore score in scoreDisplays) {
				if(score.playerNumber == PlayerNumber.PLAYER1) {
					score.setText(playersScores[0]);
				}
			}
		}
		if (allThePlayers.Length >= 2 && allThePlayers[1] != null && !allThePlayers[1].GetComponent<Character>().IsDead() && player2Active)
        {
            playersScores[1] += (1 * scoreMultiplier);
			foreach(PlayerScore score in scoreDisplays) {
				if(score.playerNumber == PlayerNumber.PLAYER2) {
					score.setText(playersScores[1]);
				}
			}
		}
		if (allThePlayers.Length >= 3 && allThePlayers[2] != null && !allThePlayers[2].GetComponent<Character>().IsDead() && player3Active)
		{
			playersScores[2] += (1*scoreMultiplier);
			foreach(PlayerScore score in scoreDisplays) {
				if(score.playerNumber == PlayerNumber.PLAYER3) {
					score.setText(playersScores[2]);
				}
			}
		}
		if (allThePlayers.Length >= 4 && allThePlayers[3] != null && !allThePlayers[3].GetComponent<Character>().IsDead() && player4Active)
		{
			playersScores[3] += (1*scoreMultiplier);
			foreach(PlayerScore score in scoreDisplays) {
				if(score.playerNumber == PlayerNumber.PLAYER4) {
					score.setText(playersScores[3]);
				}
			}
		}
	}


	// gester for all the game timers
	IEnumerator DecreaseOneSecond(){
		// Each run waits one second and restarts itself at the end until gameEnded is set, which
		// forms a per-second tick. Example: with gameTime 10, firstStack 6 and secondStack 3, the
		// multiplier switches to secondMultiplier after the fourth tick and to thirdMultiplier
		// after the seventh, and the match ends after the tenth.
		yield return new WaitForSeconds(1.0f);
		gameTime--;
		increaseScore();
		timerReference.setTimer(gameTime);
		// The done flags make each threshold switch the multiplier and call changeStack only once.
		if (gameTime <= firstStack && !firstStackDone) {
			scoreMultiplier = secondMultiplier;
			bigRedButtonReference.changeStack ();
			firstStackDone = true;
		}
		if (gameTime <= secondStack && !secondStackDone) {
			scoreMultiplier = thirdMultiplier;
			bigRedButtonReference.changeStack ();
			secondStackDone = true;
		}
		if (gameTime <= 0 && endingTimerSound != null) {
			audio.PlayOneShot(endingTimerSound);
		}
		// The match ends only at exactly zero: final scores are copied to FinalScore, and EndGame
		// loads nextScene three seconds later.
		if (gameTime == 0) {
			gameEnded = true;
			setFinalScores ();
			audio.PlayOneShot(endWhistleSound);
			StartCoroutine("EndGame");
		}
		if(!gameEnded)
			StartCoroutine("DecreaseOneSecond");
	}


	// respwan function
	// viene passata l'enum del player caduto
	public void playerDeadRespawn(PlayerNumber player){
		// metti il suono del player colpito
		if (defeatedSound != null) {
			audio.PlayOneShot(defeatedSound);
		}
		// Clearing the active flag stops scoring at once; it is set again only when
		// RespawnPlatform sees the player leave its platform.
		switch(player){
		case PlayerNumber.PLAYER1:
			player1Active = false;
			break;
		case PlayerNumber.PLAYER2:
			player2Active = false;
			break;
		case PlayerNumber.PLAYER3:
			player3Active = false;
			break;
		case PlayerNumber.PLAYER4:
			player4Active = false;
			break;
		}
		// The same method both kills and revives. An enabled Character is marked dead, disabled
		// and moved to (100, 100), and a per-player coroutine calls back after timeToRespawn. A
		// disabled Character is moved to its respawn point, marked alive and enabled again.
		foreach (GameObject playerGameObject in allThePlayers) {
			Character tempCharacter = playerGameObject.GetComponent<Character>();
			if (tempCharacter.player == player) {
				if(tempCharacter.enabled == true){
					tempCharacter.SetDead(true);
					tempCharacter.enabled = false;
					playerGameObject.transform.position = new Vector3(100.0f,100.0f,0.0f);
					switch(player){
					case PlayerNumber.PLAYER1:
						StartCoroutine("WaitForRespawn1");
						break;
					case PlayerNumber.PLAYER2:
						StartCoroutine("WaitForRespawn2");
						break;
					case PlayerNumber.PLAYER3:
						StartCoroutine("WaitForRespawn3");
						break;
					case PlayerNumber.PLAYER4:
						StartCoroutine("WaitForRespawn4");
						break;
					default:
						break;
					}
				}
				else if(tempCharacter.enabled == false){
					playerGameObject.transform.position = selectRespawnPoint(player);
					tempCharacter.SetDead(false);
					tempCharacter.enabled = true;
				}
			}
		}
		// This sound and defeatedSound both play on the death call and on the revive call.
		if (respawnSound != null) {
			audio.PlayOneShot(respawnSound);
		}
	}

	/// <summary>
	/// One coroutine per player, started by name, so each player's respawn delay runs on its own.
	/// </summary>
	IEnumerator WaitForRespawn1(){
		yield return new WaitForSeconds(timeToRespawn);
		playerDeadRespawn(PlayerNumber.PLAYER1);
	}
	IEnumerator WaitForRespawn2(){
		yield return new WaitForSeconds(timeToRespawn);
		playerDeadRespawn(PlayerNumber.PLAYER2);
	}
	IEnumerator WaitForRespawn3(){
		yield return new WaitForSeconds(timeToRespawn);
		playerDeadRespawn(PlayerNumber.PLAYER3);
	}
	IEnumerator WaitForRespawn4(){
		yield return new WaitForSeconds(timeToRespawn);
		playerDeadRespawn(PlayerNumber.PLAYER4);
	}
	IEnumerator WaitForDeathAnimation(){
		yield return new WaitForSeconds(0.4f);
	}
	/// <summary>
	/// Returns the player's respawn point after making the matching platform a trigger, so the
	/// revived player can pass through it until RespawnPlatform makes it solid again on exit.
	/// Indices 0 to 3 map to PLAYER1 to PLAYER4; any other value gives the origin.
	/// </summary>
	Vector3 selectRespawnPoint(PlayerNumber player){
		switch (player) {
			case PlayerNumber.PLAYER1:
						allThePlatforms[0].setToTrigger();
						return respawnPoints [0].position;
			case PlayerNumber.PLAYER2:
						allThePlatforms[1].setToTrigger();
						return respawnPoints [1].position;
			case PlayerNumber.PLAYER3:
						allThePlatforms[2].setToTrigger();
						return respawnPoints [2].position;
			case PlayerNumber.PLAYER4:
						allThePlatforms[3].setToTrigger();
						return respawnPoints [3].position;
			default:
						return new Vector3 (0f, 0f, 0f);
		}
	}

	public void setFinalScores(){
		finalScoreReference.setScore1(playersScores [0]);
		finalScoreReference.setScore2(playersScores [1]);
		finalScoreReference.setScore3(playersScores [2]);
		finalScoreReference.setScore4(playersScores [3]);
	}

	/// <summary>
	/// The three-second wait leaves time for the game-over text and the whistle before nextScene
	/// loads.
	/// </summary>
	IEnumerator EndGame(){
		yield return new WaitForSeconds(3.0f);
		Application.LoadLevel(nextScene);
	}
}
