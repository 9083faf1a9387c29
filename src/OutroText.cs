/*
 * Shows the ending text once after the flag under CreditsScreenDialog.PREFS_SHOW_ENDING has been
 * set, drifting it at a fixed speed and fading it out. Awake consumes the flag and decides
 * visibility, Start formats and wraps the text, and Update moves and fades it until it deactivates
 * itself.
 */
using UnityEngine;

public class OutroText : MonoBehaviour
{
    public Vector3 speed;
    public string text;
    public int textLen;
    public float alphaAfter;
    public float alphaTime;

    TextMesh textMesh;
    public bool debugTest;
    private float alphaStart;
    bool blending = false;

    // Use this for initialization
    void Start()
    {
        textMesh = (TextMesh)GetComponent(typeof(TextMesh));
        // Turns literal backslash-n sequences typed in the inspector into real line breaks before
        // wrapping the text to textLen.
        text = text.Replace("\\n", "\n");
        textMesh.text = Loading.divideLine(text, textLen);
    }

    void Awake()
    {
        var flag = PlayerPrefs.GetInt(CreditsScreenDialog.PREFS_SHOW_ENDING, 0);
        if (flag == 1)
        {
            // Clears and saves the flag at once, so the ending shows only on the first load after
            // the flag was set.
            PlayerPrefs.SetInt(CreditsScreenDialog.PREFS_SHOW_ENDING, 0);
            PlayerPrefs.Save();
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        if (debugTest)
        {
            gameObject.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {
        transform.localPosition += speed*Time.deltaTime;
        float len = transform.localPosition.magnitude;
        // Fading starts once the distance from the parent's origin exceeds alphaAfter, and the
        // start time is recorded only once.
        if (len > alphaAfter && !blending)
        {
            alphaStart = Time.time;
            blending = true;
        }
        if (blending)
        {
            float diff = Time.time - alphaStart;
            // Alpha falls linearly; with alphaTime 2, alpha is 0.5 one second into the fade, and
            // once it drops below zero the object switches off.
            float alpha = 1 - diff/alphaTime;
            if (alpha < 0)
            {
                gameObject.SetActive(false);
                return;
            }
            Color current = textMesh.color;
            textMesh.color = new Color(current.r, current.g, current.b, alpha);
        }
    }
}
