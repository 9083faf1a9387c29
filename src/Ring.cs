/*
 * Draws a scaling ring object, instantiated from sample, around target. It registers with the
 * target's TextedObjectScriptBase so color events swap the ring material and hide events shrink
 * it. Each frame the ring is moved to the target and grown to scale 6 or shrunk to zero, depending
 * on state. OnDestroy removes it because the instance is not parented here.
 */
using UnityEngine;

public class Ring : MonoBehaviour, TextedObjectListener
{

    public GameObject target;

    public float scale;

    private GameObject go;

    public GameObject sample;

    public Fraction fraction;

    /// <summary>
    /// Appearing grows to 6, Normal holds it, Hiding shrinks to zero, and Hided stays hidden.
    /// </summary>
    enum RingSate
    {
        Appearing, Normal, Hiding, Hided
    }

    private RingSate state = RingSate.Appearing;

    public Vector3 scaleSpeed;

    // Use this for initialization
    void Start()
    {
        go = Instantiate(sample) as GameObject;

        TextedObjectScriptBase script = (TextedObjectScriptBase)target.GetComponent(typeof(TextedObjectScriptBase));
        script.registerTextedListener(this);

        // The ring starts invisible and reaches full size after 6 divided by scaleSpeed.x seconds.
        go.transform.localScale = Vector3.zero;

    }

    // Update is called once per frame
    void Update()
    {
        go.transform.position = target.transform.position;

        if (state == RingSate.Appearing)
        {
            go.transform.localScale = go.transform.localScale + scaleSpeed * Time.deltaTime;
            var scale = go.transform.localScale;
            // Only x is tested, so scaleSpeed.x must be positive for the ring to reach Normal.
            if (scale.x >= 6)
            {
                go.transform.localScale = new Vector3(6, 6, 6);
                state = RingSate.Normal;
            }
        }

        if (state == RingSate.Hiding)
        {
            go.transform.localScale = go.transform.localScale - scaleSpeed * Time.deltaTime;
            if (go.transform.localScale.x <= 0)
            {
                go.transform.localScale = Vector3.zero;
                state = RingSate.Hided;
            }
        }

    }

    public void onChangeTextColor(Color color, Material ringMaterial)
    {
        var render = go.GetComponent<Renderer>() as Renderer;
        // Takes the ring material from the color event; the color itself is not used.
        render.material = ringMaterial;

    }

    void OnDestroy()
    {
        Destroy(go);
    }

    public void onHideText()
    {
        state = RingSate.Hiding;
    }

    /// <summary>
    /// Text changes do not affect the ring.
    /// </summary>
    public void onTextChange(string text)
    {

    }
}
