/*
 * Button handlers that load the menu, level, credits and tutorial scenes, or quit.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	
	public void Play()
	{
		Application.LoadLevel("SandboxLevel");
	}
	
	public void Exit()
	{
		Application.Quit();
	}

	public void RestartLevel()
	{
		// Every GameObject, including those kept across scene loads, is destroyed before reloading
		// the level index saved as actualLevel or returning to the world menu.
		DestroyAll ();
		Application.LoadLevel(PlayerPrefs.GetInt("actualLevel"));
	}

	public void MainMenu()
	{
		DestroyAll ();
		Application.LoadLevel("MenuWorldChoice");
	}

	// distrugge tutti gli oggetti rimasti
	void DestroyAll(){
		foreach (GameObject item in FindObjectsOfType(typeof(GameObject))) 
		{
			Destroy(item);
		}
	}

	public void Credits(){
		Application.LoadLevel ("Credits");
	}

	public void Tutorial(){
		Application.LoadLevel ("Tutorial00");
	}

}
