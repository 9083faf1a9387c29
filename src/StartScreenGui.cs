/*
 * Draws Start and Options buttons with immediate-mode GUI on each OnGUI call; clicking either one
 * only prints a log line.
 */
using UnityEngine;

public class StartScreenGui : MonoBehaviour
{
    public GUIStyle buttonsStyle;

    // Use this for initialization
    private void Start()
    {
    }

    private void OnGUI()
    {
        var w = Screen.width;
        var h = Screen.height;
        var bW = w/3;
        var bH = h/9;
        // Buttons are a third of the screen width and centred on the left quarter, and the second
        // sits one and a half button heights below the first; at height 900, buttons are 100 tall
        // at y 450 and 600.
        var bX = w/4 - bW/2;
        var bY = h*2/3 - bH*3/2;
        if (GUI.Button(new Rect(bX, bY, bW, bH), "Start"))
        {
            print("You clicked the button!");
        }
        if (GUI.Button(new Rect(bX, bY + bH*3/2, bW, bH), "Options"))
        {
            print("You clicked the button!");
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
