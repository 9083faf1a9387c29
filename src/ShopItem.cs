/*
 * Holds one shop entry's data and exposes it through ShopItems.ShopItemInterface. In Awake it
 * looks for an "icon" child of its parent and registers itself with the ShopItems component two
 * levels up.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour, ShopItems.ShopItemInterface
{
    public string nam;
    public int cost;
    public int level;
    public string description;

    public Vector3 positionCorection;

    private GameObject icon;

    public string getNam()
    {
        return nam;
    }

    public int getCost()
    {
        return cost;
    }

    public bool hasLevels()
    {
        // A negative level marks an item without levels, and ShopStand then hides the level
        // display.
        if (level < 0)
        {
            return false;
        }
        return true;
    }

    public int getLevel()
    {
        return level;
    }

    public string getDescription()
    {
        // Converts literal backslash-n sequences from the inspector text into real line breaks.
        return description.Replace("\\n", "\n");
    }

    public GameObject getGameObject()
    {
        return gameObject;
    }

    public GameObject getIcon()
    {
        return icon;
    }

    public Vector3 getLocalPosCorection()
    {
        return positionCorection;
    }

    private void Awake()
    {
        //trzeba zainiciowac icona
        var tr = gameObject.transform.parent.FindChild("icon");
        if (tr != null)
        {
            icon = tr.gameObject;
        }
        // Requires the hierarchy ShopItems object, then an intermediate parent, then this item;
        // with any other layout GetComponent returns nothing and the registration call throws.
        var items = (ShopItems) gameObject.transform.parent.parent.gameObject.GetComponent(typeof (ShopItems));
        items.registerShopItem(this);
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
