/*
 * Collects shop items as they register and hands them out one at a time in registration order,
 * wrapping around after the last one.
 */
using System.Collections;
using UnityEngine;

public class ShopItems : MonoBehaviour
{
    public interface ShopItemInterface
    {
        string getNam();
        int getCost();
        bool hasLevels();
        int getLevel();
        string getDescription();
        GameObject getGameObject();
        GameObject getIcon();
        Vector3 getLocalPosCorection();
    }

    private int itemCnt;

    private readonly ArrayList shopItems = new ArrayList();

    public void registerShopItem(ShopItemInterface shopItem)
    {
        shopItems.Add(shopItem);
    }

    public ShopItemInterface getNextItem()
    {
        // The index wraps before reading, so with three items successive calls return items 0, 1,
        // 2, 0; with no items the read at index 0 throws.
        if (itemCnt >= shopItems.Count)
        {
            itemCnt = 0;
        }
        return (ShopItemInterface) shopItems[itemCnt++];
    }


    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
