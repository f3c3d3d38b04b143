using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the average frame rate every updateInterval seconds in red below 10, yellow below 30,
/// otherwise green.
/// </summary>
public class HUDFPS : MonoBehaviour
{
	public float updateInterval = 0.5F;
	
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	private Text text;
	
	void Start()
	{
		text = GetComponent<Text>();
		timeleft = updateInterval;  
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds its instantaneous rate scaled by timeScale, so paused time (timeScale 0)
		// adds nothing.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			text.text = System.String.Format("{0:F2} FPS",fps);
			
			if(fps < 10)
				text.color = Color.red;
			else 
				if(fps < 30)
					text.color = Color.yellow;
				else
					text.color = Color.green;

			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
