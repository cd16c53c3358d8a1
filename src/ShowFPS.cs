/*
 * Shows the mean frame rate in a Text every half second, coloured red below 10, yellow below 30
 * and green otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFPS : MonoBehaviour
{
	public Text fpsText;
	private float updateInterval = 0.5f;
	private float accum;
	private int frames;
	private float timeleft;

	private void Awake()
	{
		timeleft = this.updateInterval;
	}
	private void Update()
	{
		// Counts down in scaled time, so with a time scale of 0 the display stops refreshing.
		this.timeleft -= Time.deltaTime;
		// Adds this frame's real rate, also while paused; at deltaTime 0.02 that adds 50.
		this.accum += 1 / Time.unscaledDeltaTime;
		this.frames++;
		if (this.timeleft <= 0)
		{
			// Averages the per-frame rates: frames at 50 and 25 give 37.5, shown as 37.
			float fps = this.accum / this.frames;

			fpsText.text = "" + (int)fps;
			if(fps<10)
			{
				fpsText.color = Color.red;
			}else if(fps<30)
			{
				fpsText.color = Color.yellow;
			}else{
				fpsText.color = Color.green;
			}
			this.timeleft = this.updateInterval;
			this.accum = 0.0f;
			this.frames = 0;
		}
	}
}
