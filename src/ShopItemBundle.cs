/*
 * Describes one shop entry (its name, texts, price list, level and display flags) together with
 * its model GameObject, which Awake deactivates so the model stays hidden until it is activated
 * elsewhere.
 */
using UnityEngine;
using System;
using System.Collections;

public class ShopItemBundle : MonoBehaviour {
	public bool isShip ;
	
	public bool upgradable = true;
	
	public string itemName ;
	
	public string UpgradeName;	
	
	public string upgradeDesr;
	
	public int currentLevel ;
	
	public string description ;
	
	public float[] prices ;
	
	public bool isDisabled ;
	
	public Texture itemIcon ;
	
	public bool hideItem;
	
	public bool haveToBuy;
	
	public bool forceToShowIcon;
	
	public Vector3 posCorrection = Vector3.zero;
	
	public GameObject item;

	public int itemPos;
	

	
	void Awake () {
		item.SetActive(false);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Orders entries by effective price, ascending: prices[4] for haveToBuy items, otherwise
	/// prices[currentLevel]. Equal prices compare as 0, and Array.Sort keeps no particular order
	/// among them.
	/// </summary>
	public class Comparer: IComparer {
		public int Compare(System.Object x, System.Object y) {
			ShopItemBundle x2 = (ShopItemBundle)x;
			ShopItemBundle y2 = (ShopItemBundle)y;
			
			
			
			float f1 = x2.prices[x2.currentLevel];
			if (x2.haveToBuy) {
				f1 = x2.prices[4];
			}
			
			float f2 = y2.prices[y2.currentLevel];
			if (y2.haveToBuy) {
				f2 = y2.prices[4];
			}
			
			if (f1 < f2) return -1;
			if (f1 == f2) return 0;
			return 1;
		}
	}
}
