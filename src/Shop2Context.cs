/*
 * Boots the shop scene: finds the shop UI parts and demo stands, loads or creates the saved player
 * card, wires them into a new ShopController and initializes it, then links the controller to the
 * level-selection context and hands that context the same card.
 */
using UnityEngine;

public class Shop2Context : MonoBehaviour {


	private ButtonsGui shopGui;
	
	private DemoStand[] demoStands;
	
	private ShopItemBundle[] itemBundles;
	
	private PlayerCardSerializable playerCard;
	
	private CashGui cashGui;
	
	public ShopController shopController;
	
	private DescriptionWindow descrWindow;
	
	private ItemProps itemProps;
	
	private ExitBtn exitBtn;
	
	public GameObject shopItemsContext;
	
	public PlanetRotating ringRotation;
	
	void Start () {
		Application.targetFrameRate = 40;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		descrWindow = (DescriptionWindow) FindObjectOfType(typeof(DescriptionWindow));
		itemProps = (ItemProps)FindObjectOfType(typeof(ItemProps));
		exitBtn = (ExitBtn)FindObjectOfType(typeof(ExitBtn));
		
		shopGui = (ButtonsGui)FindObjectOfType(typeof(ButtonsGui));
		
		// The stands are collected before being deactivated, because FindObjectsOfType skips
		// inactive objects.
		demoStands = (DemoStand[])FindObjectsOfType(typeof(DemoStand));
		
		foreach (DemoStand stand in demoStands) {
			stand.gameObject.SetActive(false);
		}
		
		itemBundles = (ShopItemBundle[])FindObjectsOfType(typeof(ShopItemBundle));

		// When no saved card loads, a new card is created and saved at once.
		playerCard = PlayerCardSerializable.deserialize();
		if (playerCard == null) {
			playerCard = new PlayerCardSerializable();
			PlayerCardSerializable.serialize(playerCard);
		}
		
		
		cashGui = (CashGui) FindObjectOfType(typeof(CashGui));
		cashGui.playerCard = playerCard;
		
		shopController = new ShopController();
		shopController.shopGui = shopGui;
		shopController.demoStands = demoStands;
		shopController.itemBundles = itemBundles;
		shopController.playerCard = playerCard;
		shopController.cashGui = cashGui;
		shopController.itemProps = itemProps;
		shopController.desrWindow = descrWindow;
		shopController.exitBtn = exitBtn;
		shopController.ringRotation = ringRotation;
		
		exitBtn.controller = shopController;
		
		
		// initialize relies on every field assigned above; levSelCtrl is needed only later, by
		// onExit.
		shopController.initialize();
		
		
		LevSelContext ctx = (LevSelContext)FindObjectOfType(typeof(LevSelContext));
		shopController.levSelCtrl = ctx.levSelCtrl;
		
		cashGui.initialize();
		
		shopItemsContext.SetActive(false);
		
		ctx.setupPlayerCard(playerCard);
	}
		
}
