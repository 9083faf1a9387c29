/*
 * Declares one public method, bindItem, whose body is empty.
 */
using UnityEngine;

public class PlayerCardToShopItemsBinder {
	public void bindItem() {
	}
}
