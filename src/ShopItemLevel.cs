/*
 * Shows an item's level with five markers found by the names l0 to l4. Markers up to the level get
 * the on material and the rest get the off material.
 */
using UnityEngine;

public class ShopItemLevel : MonoBehaviour
{
    public Material levelOnMaterial;
    public Material levelOfMaterial;

    private readonly GameObject[] levelGameObjects = new GameObject[5];

    private void Awake()
    {
        for (var i = 0; i < 5; i++)
        {
            var name = "l" + i;
            // GameObject.Find searches the whole scene and skips inactive objects, so these names
            // must be unique, and a missing marker leaves null in its slot.
            var go = GameObject.Find(name);
            levelGameObjects[i] = go;
        }
    }

    public void setLevel(int level)
    {
        // The level is clamped to 0..4, so level 0 still lights the first marker; for example, 2
        // lights l0 through l2.
        if (level < 0)
        {
            level = 0;
        }
        if (level > 4)
        {
            level = 4;
        }
        for (var i = 0; i <= level; i++)
        {
            var go = levelGameObjects[i];
            var rend = go.GetComponent<Renderer>();
            rend.material = levelOnMaterial;
        }
        for (var i = level + 1; i < 5; i++)
        {
            var go = levelGameObjects[i];
            var rend = go.GetComponent<Renderer>();
            rend.material = levelOfMaterial;
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
