/*
 * Counts frames over real-time intervals just over one second and shows the last finished count in
 * a label every frame, with F2 toggling whether the label is shown.
 */
using UnityEngine;

public class FramesPerSecond : MonoBehaviour {
	
	public UILabel text;
	int frame = 0;
	double frameStartTime;
	private float fps;
	private bool bShow;
	
	// Use this for initialization
	void Start () {
		frameStartTime = Time.realtimeSinceStartup;
		bShow = true;
	}
	
	// Update is called once per frame
	void Update () {
		frame++;
		if(Time.realtimeSinceStartup - frameStartTime > 1.0)
		{
			fps = frame;
			frame = 0;
			frameStartTime = Time.realtimeSinceStartup;
		}
		
		if(Input.GetKeyDown (KeyCode.F2))
		{
			if(bShow == true)
			{
				bShow = false;
			}else bShow = true;
		}
		
		text.enabled = bShow;
		text.text = "fps: " + fps.ToString ();
	}
}
