/*
 * Shows a texted object's string as a separate TextMesh object that follows the target at the
 * offset in position. Start creates the text object at zero scale and registers for text, color
 * and hide events from the target's TextedObjectScriptBase. Update grows the text to full size,
 * shrinks it after onHideText, and keeps it placed. Because the text object is not parented to
 * this one, OnDestroy destroys it.
 */
using UnityEngine;
public class PrefabText : MonoBehaviour, TextedObjectListener
{
    public GameObject textObject;
    private GameObject go;
    private TextMesh textMesh;
    private MeshRenderer rend;
    public Material fontMaterial;


    public Vector3 position;

    public int fontSize;

    public Font font;

    /// <summary>
    /// Showing grows to scale 1, Normal holds it, Hiding shrinks to zero, and Hided stays hidden.
    /// </summary>
    enum TextState
    {
        Showing, Normal, Hiding, Hided
    }

    private TextState state = TextState.Showing;


    /// <summary>
    /// Per-second scale change. Only the x component is compared with the limits, so x must be
    /// positive for either transition to finish.
    /// </summary>
    public Vector3 scaleSpeed;

    TextedObjectScriptBase script;
    bool colorInitialized = false;

    void Start()
    {
        script = (TextedObjectScriptBase)textObject.GetComponent(typeof(TextedObjectScriptBase));

        // Registration must happen before the color refresh in Update, or the color callback would
        // miss this listener.
        script.registerTextedListener(this);
        go = new GameObject("object text");
        go.AddComponent<TextMesh>();
        textMesh = (TextMesh)go.GetComponent("TextMesh");
        go.AddComponent(typeof(MeshRenderer));
        rend = (MeshRenderer)go.GetComponent(typeof(MeshRenderer));

        textMesh.font = font;
        rend.material = fontMaterial;
        textMesh.text = script.getText();
        textMesh.fontSize = fontSize;

        go.transform.localScale = Vector3.zero;


    }

    public void onHideText()
    {
        state = TextState.Hiding;
    }

    public void onTextChange(string text)
    {
        textMesh.text = text;

    }

    void OnDestroy()
    {
        Destroy(go);
    }

    public void onChangeTextColor(Color color, Material ringMaterial)
    {
        // Only the font material's color changes; the ring material is for other listeners.
        rend.material.color = color;
    }

    void Update()
    {
        if (!colorInitialized)
        {
            // The first Update requests the fraction color once. By then Start has created the
            // renderer that onChangeTextColor writes to.
            colorInitialized = true;
            script.refreshFractionColor();
        }
        if (state == TextState.Showing)
        {
            go.transform.localScale = go.transform.localScale + scaleSpeed * Time.deltaTime;
            var scale = go.transform.localScale;
            if (scale.x >= 1)
            {
                state = TextState.Normal;
                go.transform.localScale = new Vector3(1, 1, 1);

            }
        }
        if (state == TextState.Hiding)
        {
            go.transform.localScale = go.transform.localScale - scaleSpeed * Time.deltaTime;
            if (go.transform.localScale.x <= 0)
            {
                state = TextState.Hided;
                go.transform.localScale = Vector3.zero;
            }
        }
        go.transform.position = textObject.transform.position + position;
    }


}
