/*
 * Shows the four final scores held by the persistent FinalScore object and swaps the winner's
 * normal image for its winner image. backToMainMenu destroys that object before returning to the
 * starting menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndingMenuManager : MonoBehaviour {
	private FinalScore finalScoreReference;

	public Text score1;
	public Text score2;
	public Text score3;
	public Text score4;

	public int winnerInt;
	public Image normal1;
	public Image normal2;
	public Image normal3;
	public Image normal4;
	public Image winner1;
	public Image winner2;
	public Image winner3;
	public Image winner4;
	
	// Use this for initialization
	void Start () {
		finalScoreReference = GameObject.FindGameObjectWithTag("FinalScore").GetComponent<FinalScore>();

		score1.text = finalScoreReference.getScore1().ToString();
		score2.text = finalScoreReference.getScore2().ToString();
		score3.text = finalScoreReference.getScore3().ToString();
		score4.text = finalScoreReference.getScore4().ToString();
		winnerInt = finalScoreReference.maxScore ();

		setWinnerImage (winnerInt);

	}

	/// <summary>
	/// Expects 1 to 4, as returned by maxScore; any other value leaves every image unchanged.
	/// </summary>
	void setWinnerImage (int winner){
		switch(winner){
		case 1:
			normal1.enabled = false;
			winner1.enabled = true;
			break;

		case 2:
			normal2.enabled = false;
			winner2.enabled = true;
			break;

		case 3:
			normal3.enabled = false;
			winner3.enabled = true;
			break;

		case 4:
			normal4.enabled = false;
			winner4.enabled = true;
			break;

		default:
			break;
		}
	}

	public void backToMainMenu()
	{
		// FinalScore keeps itself across scene loads, so without this it would carry over into the
		// menu scene.
		Destroy (finalScoreReference.gameObject);
		//Si torna al main menu
		Application.LoadLevel("StartingMenu");
	}

	public void prova(){
		Debug.LogError("ciao");
	}
}
