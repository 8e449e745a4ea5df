/*
 * Reloads the currently loaded scene by its index, which starts that scene over.
 */
using UnityEngine;

public class Restart : MonoBehaviour {
	
	public void RestartGame()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
