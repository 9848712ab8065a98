/*
 * Shows frames per second, averaged over windows of at least updateInterval real seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour {

	public Text FPSText;

	public float updateInterval = 0.5F;
	
	private float lastInterval;
	private float frames;
	private float fps;
	
	void Start()
	{
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}
	
	void Update()
	{
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		if (timeNow > lastInterval + updateInterval) {
			// Averages over the elapsed window, so 30 frames in 0.5 seconds gives 60;
			// realtimeSinceStartup makes this independent of timeScale.
			fps = frames / (timeNow - lastInterval);
			frames = 0;
			lastInterval = timeNow;
		}
		FPSText.text = "FPS: "+fps.ToString("f2");
	}
}
