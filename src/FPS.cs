using UnityEngine;

public class FPS : MonoBehaviour {
	
    public float updateInterval = 0.5f;

    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    private int fps = 0;

    void OnGUI()
    {
        GUILayout.Label(string.Format(" FPS: {0}", fps.ToString("f2")));
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Each frame adds its own rate scaled by timeScale. At 0.02 s per frame and timeScale 1
        // each frame adds 50, so 25 frames average to 50. A timeScale of 0 shows 0.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            float fpsaccum = accum / frames;
            // Truncated to a whole number, so "f2" always shows .00.
            fps = (int)fpsaccum;
            
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
