/*
 * Shows frames per second in the top-left corner, but only in debug builds. It recounts about once
 * a second, dividing the frames counted by the real time elapsed since the last recount.
 */
using UnityEngine;

public class ShowFps : MonoBehaviour
{
    private float nextFpsUpdate;
    private float lastFpsUpdate;
    private int frames;
    private float currentFps;

    private void Start()
    {
        lastFpsUpdate = Time.time;
        nextFpsUpdate = Time.time + 1f;
    }

    // Update is called once per frame
    private void Update()
    {
        if (!Debug.isDebugBuild)
        {
            return;
        }
        frames++;
        if (Time.time > nextFpsUpdate)
        {
            nextFpsUpdate = Time.time + 1f;
            // Divides by the actual elapsed time, which is slightly over one second; for example,
            // 61 frames in 1.02 s gives about 59.8.
            currentFps = frames/(Time.time - lastFpsUpdate);
            frames = 0;
            lastFpsUpdate = Time.time;
        }
    }

    private void OnGUI()
    {
        if (!Debug.isDebugBuild)
        {
            return;
        }
        var h = Screen.height;
        // The label is a sixth of the screen's width and a twelfth of its height.
        var rect = new Rect(0, 0, Screen.width/6, h/12);
        GUI.Label(rect, "fps: " + currentFps);
    }
}
