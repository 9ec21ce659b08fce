using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
	// DICHIARAZIONE DI VARIABILI
	public int totalTime;
	public Text timerText;

	// Use this for initialization
	void Start () {
		// STAMPO IL TESTO
		timerText = gameObject.GetComponent<Text>();
		timerText.text = totalTime.ToString();
	}

	public void setTimer(int currentTime)
	{
		timerText.text = currentTime.ToString ();
	}
}
