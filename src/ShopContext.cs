/*
 * Connects a shop's item list to its display stand. Awake fetches both components from their
 * objects. Start shows the first item, by which time the items active at load have registered
 * themselves in their own Awake.
 */
using UnityEngine;

public class ShopContext : MonoBehaviour
{
    public GameObject shopItemsGo;
    private ShopItems shopItems;

    public GameObject shopStandGo;
    private ShopStand shopStand;

    private void Awake()
    {
        shopItems = (ShopItems) shopItemsGo.GetComponent(typeof (ShopItems));
        shopStand = (ShopStand) shopStandGo.GetComponent(typeof (ShopStand));
    }

    // Use this for initialization
    private void Start()
    {
        var item = shopItems.getNextItem();
        shopStand.setShopItem(item);
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
