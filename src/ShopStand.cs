/*
 * Displays one shop item. setShopItem moves the item's object onto the stand's base with its
 * position correction, then fills the name, level, price and description labels found in Awake.
 */
using UnityEngine;

public class ShopStand : MonoBehaviour
{
    private Transform podstawkaTransform;
    private GameObject nameObject;
    private GameObject levelGo;
    private GameObject itemPriceGo;
    private GameObject itemDescriptionGo;

    private void Awake()
    {
        // The base is looked up among the stand's direct children, while the labels come from a
        // scene-wide search by name, so those label names must be unique and active at Awake.
        podstawkaTransform = transform.FindChild("podstawka");
        nameObject = GameObject.Find("Item name");
        levelGo = GameObject.Find("level");
        itemPriceGo = GameObject.Find("Item price");
        itemDescriptionGo = GameObject.Find("Item description");
    }

    // Use this for initialization
    private void Start()
    {
    }

    public void setShopItem(ShopItems.ShopItemInterface shopItem)
    {
        var gameObject = shopItem.getGameObject();
        gameObject.transform.parent = podstawkaTransform;
        // Setting the parent keeps the world position, so the local position is assigned
        // afterwards from the item's correction.
        gameObject.transform.localPosition = shopItem.getLocalPosCorection();
        //name
        var text = (TextMesh) nameObject.GetComponent(typeof (TextMesh));
        text.text = "Item: " + shopItem.getNam();
        //level
        if (shopItem.hasLevels())
        {
            // The level display is activated before setLevel runs, and items without levels hide
            // it.
            levelGo.SetActive(true);
            var level = (ShopItemLevel) levelGo.GetComponent(typeof (ShopItemLevel));
            level.setLevel(shopItem.getLevel());
        }
        else
        {
            levelGo.SetActive(false);
        }
        //price
        var priceText = (TextMesh) itemPriceGo.GetComponent(typeof (TextMesh));
        priceText.text = "Item Price: #" + shopItem.getCost();
        //description
        var descr = (TextMesh) itemDescriptionGo.GetComponent(typeof (TextMesh));
        descr.text = shopItem.getDescription();
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
