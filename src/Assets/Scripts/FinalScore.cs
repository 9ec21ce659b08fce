/*
 * Holds the four players' final scores across scene loads; GameController writes them at game end
 * and the ending menu reads them.
 */
using UnityEngine;

public class FinalScore : MonoBehaviour {

	public int score1;
	public int score2;
	public int score3;
	public int score4;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this.gameObject);
	}

	public void setScore1(int setter){
		score1 = setter;
	}

	public void setScore2(int setter){
		score2 = setter;
	}
	
	public void setScore3(int setter){
		score3 = setter;
	}
	
	public void setScore4(int setter){
		score4 = setter;
	}
	
	public int getScore1(){
		return score1;
	}
	
	public int getScore2(){
		return score2;
	}
	
	public int getScore3(){
		return score3;
	}
	
	public int getScore4(){
		return score4;
	}

	/// <summary>
	/// Returns the player number, 1 to 4, with the highest score, and a tie goes to the higher
	/// number: all-zero scores give 4, and scores 5, 5, 3, 0 give 2.
	/// </summary>
	public int maxScore(){
		int maxScore = 0;
		int playerNumber = 0;
		if (getScore1() > getScore2 ()) {
			maxScore = getScore1();
			playerNumber = 1;
		} else {
			maxScore = getScore2();
			playerNumber = 2;
		}

		if (maxScore > getScore3()) {
			maxScore = maxScore;
		} else {
			maxScore = getScore3();
			playerNumber = 3;
		}

		if (maxScore > getScore4 ()) {
			maxScore = maxScore;
		} else {
			maxScore = getScore4();
			playerNumber = 4;
		}

		return playerNumber;
	}
}
