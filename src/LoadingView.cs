using UnityEngine;
using System.Collections;

/// <summary>
/// Start loads the main level synchronously, so async stays null and Update never moves the bar
/// past the 0.3 set here.
/// </summary>
public class LoadingView : MonoBehaviour
{
	public UIProgressBar ProgressBar;
	private AsyncOperation async;
	
	float startLoadingTime;
	private float maxLoadingTime = 10;
	
	void Awake ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		// # for progress bar
		if (ProgressBar != null)
		{
			ProgressBar.value = 0.3f;
		}
		
		Application.LoadLevel(Constants.GameLevel.Main.ToString());
	}
		
	// Update is called once per frame
	void Update ()
	{
		// # Exit game when press ESC button
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		
		// # for progress bar
		if (ProgressBar != null && async != null)
		{
			// # Loading asynchronous has some problems, so I can't figure it out
			// # Setting progress bar value by hardcoding instead.
			if (async.progress < 0.95f)
			{
				// Before the load is nearly done, the bar is driven by elapsed time; 5 seconds out
				// of maxLoadingTime 10 shows 0.5.
				ProgressBar.value = (Time.time - startLoadingTime) / maxLoadingTime;	            
			}
			else
			{
				ProgressBar.value = async.progress;	
			}
		}
	}
	
	IEnumerator LoadLevel()
	{
		startLoadingTime = Time.time;
        
        async = Application.LoadLevelAsync(Constants.GameLevel.Main.ToString());
        
        yield return async;
    }
}
