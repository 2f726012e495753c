/*
 * Counts frames in windows of about one second of level time and draws the last window's count in
 * the top-left corner.
 */
using UnityEngine;

public class FPSDisplayScript : MonoBehaviour 
{
	public GUIStyle textStyle;
	private float timeA;
	private int fps;
	private int lastFPS;
	
	void Start() 
	{ 
		timeA = Time.timeSinceLevelLoad; 
	}

	void Update() 
	{
		if (Time.timeSinceLevelLoad - timeA <= 1)
		{
			fps++;
		}
		else
		{
			// The frame that closes the window was not counted above, hence the +1.
			lastFPS = fps + 1;
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
		}
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(10, 10, 80, 80), "FPS: "+lastFPS, textStyle);
	}
}
