using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {
	
	//Assegnate i tre oggetti con le immagini degli splash screen
	public GameObject splash;
	public GameObject valdenor;          
	public GameObject guests;
	
	//secondi di attesa tra un'immagine e l'altra
	private float secs=2;
	
	//Prossima scena da caricare
	public string next_scene=string.Empty;
	
	void Start () {
		//Attesa splash screens iniziali e caricamento prossima scena
		StartCoroutine (ShowSplashScreens ());
	}
	
	/// <summary>
	/// Shows the splash for 2 s, hides it, then waits 2 s more before loading next_scene.
	/// </summary>
	IEnumerator ShowSplashScreens(){
		yield return new WaitForSeconds (secs);
		splash.SetActive (false);
		yield return new WaitForSeconds (secs);
		Application.LoadLevel (next_scene);
	}
}
