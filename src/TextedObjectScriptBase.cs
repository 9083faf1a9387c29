/*
 * Base for objects that show text through listeners. Subclasses supply the text and the fraction
 * colour refresh. Hide, text change and colour change calls are passed on to each registered
 * listener in registration order.
 */
using System.Collections;
using UnityEngine;

public abstract class TextedObjectScriptBase : MonoBehaviour
{
    private readonly ArrayList listeners = new ArrayList();

    /// <summary>
    /// There is no way to unregister, and a listener added twice is called twice.
    /// </summary>
    public void registerTextedListener(TextedObjectListener listener)
    {
        listeners.Add(listener);
    }

    public void hideText()
    {
        foreach (TextedObjectListener listener in listeners)
        {
            listener.onHideText();
        }
    }

    public void changeText(string text)
    {
        foreach (TextedObjectListener listener in listeners)
        {
            listener.onTextChange(text);
        }
    }

    public void changeTextColor(Color color, Material ringMaterial)
    {
        foreach (TextedObjectListener listener in listeners)
        {
            listener.onChangeTextColor(color, ringMaterial);
        }
    }

    public abstract string getText();
    public abstract void refreshFractionColor();
}
