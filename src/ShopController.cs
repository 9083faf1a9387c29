/*
 * Runs the shop browser. A cursor, curPos, walks itemBundles, which are sorted by price, and skips
 * hidden entries; each step swaps the model on a DemoStand and refreshes the description window,
 * the item props panel and the buy button. Swapping happens in two phases: showItem passes this
 * controller to the current stand's hideItem, and onItemOut then brings itemToShow on the stand
 * that matches its ship flag. Buying deducts cash, and ShopMapper then updates the player card and
 * remaps every item's state; hideShop saves the card.
 */
using UnityEngine;
using System;
using System.Collections;

public class ShopController : DemoStandListener,
	ButtonsGui.ShopGuiListener {
	
	private ShopItemBundle item;
	
	public Vector3 ringRotSpeed;
	
	public LevSelectController levSelCtrl;

	
	public ButtonsGui shopGui;
	
	public DemoStand[] demoStands;
	
	public ShopItemBundle[] itemBundles;
	
	public PlayerCardSerializable playerCard;
	 
	public CashGui cashGui;
	
	public ExitBtn exitBtn;
	
	public PlanetRotating ringRotation;
	
	public ItemProps itemProps;
	
	public DescriptionWindow desrWindow;
	
	private ShopMapper mapper;
	
	/// <summary>
	/// The button is hidden for an upgradable item at level 4 or above, or when the price exceeds
	/// cash; e.g. level 2, price 100 and cash 80 hide it. The first assignment is always
	/// overwritten.
	/// </summary>
	public void handleBuyButton(ShopItemBundle item, float price) {
		shopGui.showBuyButton = true;
		if (item.upgradable) {
			shopGui.buyButtonText = "upgrade";
		} else {
			shopGui.buyButtonText = "buy";
		}
		
		if (item.upgradable && item.currentLevel >= 4) {
			shopGui.showBuyButton = false;
		} else {
			shopGui.showBuyButton = true;
		}
		
		if (price > playerCard.cash) {
			shopGui.showBuyButton = false;
		}
	}
	
	public void onNextClick() {
		// Input is ignored while the stand animates; stand is set by the first showItem call
		// during initialize.
		if (stand.inAnim) {
			return;
		}
		
		item = getNextItem();
		showItem(item);
		
		desrWindow.animate(1.6f, item.itemName, item.description.Replace("\\n", "\n"));
		
		// Effective price is prices[currentLevel], or prices[4] for haveToBuy items, so those need
		// at least five price entries.
		float price = item.prices[item.currentLevel];
		if (item.haveToBuy) {
			price = item.prices[4];
		}
		
		handleBuyButton(item, price);	

		itemProps.animate(1f, item.UpgradeName, item.upgradeDesr, item.currentLevel, item.upgradable,
				price, item.itemIcon, item.forceToShowIcon);
	}
	
	public void onPrevClick() {
		if (stand.inAnim) {
			return;
		}
		item = getPrefItem();
		showItem(item);

		float price = item.prices[item.currentLevel];
		if (item.haveToBuy) {
			price = item.prices[4];
		}
		
		handleBuyButton(item, price);	
	
		desrWindow.animate(1.6f, item.itemName, item.description.Replace("\\n", "\n"));
		itemProps.animate(1f, item.UpgradeName, item.upgradeDesr, item.currentLevel, item.upgradable,
				price, item.itemIcon, item.forceToShowIcon);
	}
	
	public void onBuy() {
		if (stand.inAnim) {
			return;
		}		
		// The price is read before handleBuy because the mapper changes currentLevel and
		// haveToBuy; e.g. buying shoot distance at level 1 charges prices[1], after which the item
		// shows level 2 and prices[2].
		float price = item.prices[item.currentLevel];
		if (item.haveToBuy) {
			price = item.prices[4];
		}		
		
		playerCard.cash -= price;
		mapper.handleBuy(item.itemName);
		
		// Passing the same item makes the stand hide it and then bring it back.
		showItem(item);
		
		price = item.prices[item.currentLevel];
		if (item.haveToBuy) {
			price = item.prices[4];
		}
		handleBuyButton(item, price);
		
		desrWindow.animate(1.6f, item.itemName, item.description.Replace("\\n", "\n"));
		
		itemProps.animate(1f, item.UpgradeName, item.upgradeDesr, item.currentLevel, item.upgradable,
				price, item.itemIcon, item.forceToShowIcon);
			
	}
	
	public void onExit() {
		hideShop();
		
		levSelCtrl.show();
	}

	public void onItemCome() {
		
	}
	
	ShopItemBundle itemToShow;
	
	public void onItemOut() {
		// Brings the pending item on the stand that matches its ship flag, which may not be the
		// stand that just hid its item.
		if (itemToShow != null) {
			stand = lookForStand(itemToShow);
			stand.bringItem(this, itemToShow.item, itemToShow.posCorrection);
		}
		
	}
	
	public void initialize() {
		shopGui.registerListener(this);
		
		mapper = new ShopMapper();
		mapper.items = itemBundles;
		mapper.playerCard = playerCard;
		mapper.initialize();
		mapper.mapCardToItems();
	
		
		// Sorting must follow mapping, because Comparer reads the currentLevel and haveToBuy
		// values that mapping sets.
		Array.Sort(itemBundles, new ShopItemBundle.Comparer());
		
		initFirstShopItem();
	}
	
	public void showShop() {
		
		shopGui.gameObject.SetActive(true);
		
		ShopItemBundle cur = findCurrentShip();
		
		if (cur != item) {
			item = cur;
			showItem(item);
		}	
		
		shopGui.animate(1f);
		exitBtn.animate(1f);
		cashGui.animate(1f);
		desrWindow.animate(1.6f, item.itemName, item.description.Replace("\\n", "\n"));
		
		
		float price = item.prices[item.currentLevel];
		if (item.haveToBuy) {
			price = item.prices[4];
		}	
		
		handleBuyButton(item, price);
	
		itemProps.animate(1f, item.UpgradeName, item.upgradeDesr, item.currentLevel, item.upgradable,
				price, item.itemIcon, item.forceToShowIcon);
	}
	
	public void hideShop() {
		ShopItemBundle cur = findCurrentShip();
		if (cur != item) {
			item = cur;
			showItem(item);
		}		
		
		desrWindow.hide(1.6f);

		itemProps.hide(1f);
		
		shopGui.hide(1f);
		exitBtn.hide(1f);
		cashGui.hide(1f);
		
		PlayerCardSerializable.serialize(playerCard);
	}
	
	private void  initFirstShopItem () {
		
		item = findCurrentShip();
		showItem(item);
	}
	int curPos;
	
	bool firstInitialized;
	
	DemoStand stand;
	
	/// <summary>
	/// Returns ships[shipLevel] and sets curPos one past its index, wrapping; e.g. index 3 of 10
	/// gives 4, and index 9 gives 0.
	/// </summary>
	public ShopItemBundle findCurrentShip() {
		ShopItemBundle cur = mapper.ships[playerCard.shipLevel];
		curPos = 0;
		while(curPos < itemBundles.Length) {
			if (itemBundles[curPos] == cur) {
				break;
			}
			curPos++;
		}
		
		curPos ++;
		
		if (curPos >= itemBundles.Length) {
			curPos = 0;
		}
		
		return cur;
	}
	
	private DemoStand lookForStand(ShopItemBundle item){
		foreach (DemoStand stand in demoStands) {
			if (item.isShip == stand.isShipStand) {
				return stand;
			}
		}
		
		return null;
	}
	
	private void showItem(ShopItemBundle itemBundle) {
		
		itemToShow = itemBundle;
		
		cashGui.updateCash();
		
		// The first display brings the item straight in; later ones hide the current item first
		// and bring the new one in onItemOut.
		if (!firstInitialized) {
			firstInitialized = true;
			stand = lookForStand(itemBundle);
			stand.bringItem(this, itemBundle.item, itemBundle.posCorrection);
			return;
		}
		
		stand.hideItem(this);
		
	}
	
	private ShopItemBundle getNextItem() {
		// curPos always points one past the last returned item; hidden items are skipped by
		// recursion.
		ShopItemBundle item = itemBundles[curPos];
		curPos ++;
		if (curPos >= itemBundles.Length) {
			curPos = 0;
		}
		
		if (item.hideItem) {
			return getNextItem();
		}
		
		return item;
	}
	
	private ShopItemBundle getPrefItem() {
		// Stepping back two from one past the current item reaches the previous one; with 10 items
		// and curPos 0 it reads index 8 and leaves curPos at 9.
		curPos -=2;
		if (curPos < 0) {
			curPos = itemBundles.Length + curPos;
		}
		
		ShopItemBundle item = itemBundles[curPos];
		curPos ++;
		if (curPos >= itemBundles.Length) {
			curPos = 0;
		}
		
		if (item.hideItem) {
			return getPrefItem();
		}
		
		return item;
	}
	
	void Update () {	
	}
}
