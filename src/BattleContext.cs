/*
 * Wires together the battle components on this GameObject and starts the level. Awake runs
 * initReferences, which fetches the ShipLaunchController, AiLogic, PowerUpsForces and
 * ShootingController siblings and the Messages object, and hands each component the references the
 * others need. Start then caps the frame rate and sends a level-start event through Loading.
 */
using UnityEngine;
using System.Collections;

public class BattleContext : MonoBehaviour
{

    public GameObject explosion;
	public GameObject kamikazzeExplosion;
    public GameObject shoot;
	public GameObject [] shipPrefabs;
	public GameObject bigShipPrefab;
	public static Vector3 worldUp = new Vector3(0,0,-1);
	
	private ShipLaunchController shipLaunchController;
	public AiLogic aiLogic;
	public PowerUpsForces powerUp;
	private ShootingController shooting;
	
	
	public ArrayList ships = new  ArrayList();
    private Messages messages;
	/// <summary>
	/// Every fetched component is expected on this GameObject, and an object named Messages in the
	/// scene; a missing one leaves a null that the calls below dereference.
	/// </summary>
	public void initReferences() {
		TutorialListener tutorial = (TutorialListener) gameObject.GetComponent(typeof(TutorialListener));
		BringDialogAtLevelStart dialog = (BringDialogAtLevelStart) gameObject.GetComponent(typeof(BringDialogAtLevelStart));
		if(dialog != null){
		 dialog.tutorialListener = tutorial;
		}
		shipLaunchController = (ShipLaunchController) gameObject.GetComponent(typeof(ShipLaunchController));
		aiLogic= (AiLogic) gameObject.GetComponent(typeof(AiLogic));
		powerUp= (PowerUpsForces) gameObject.GetComponent(typeof(PowerUpsForces));
		shooting = (ShootingController) gameObject.GetComponent(typeof(ShootingController));
        GameObject messagesObject = GameObject.Find("Messages");
	    GameObject dialogObject = GameObject.Find("Dialog");
		messages = (Messages)messagesObject.GetComponent(typeof(Messages));
		shipLaunchController.setAiLogic(aiLogic);
		aiLogic.setShipLaunchController(shipLaunchController);
		shipLaunchController.setPowerUps(powerUp);
        shipLaunchController.setMessages(messages);
		powerUp.setShootCtr(shooting);
		
		powerUp.setShootExample(shoot);

		powerUp.setCtx(this);

		powerUp.setMessages(messages);
		
		shooting.setPowerOps(powerUp);
		
		loading = (Loading) FindObjectOfType(typeof(Loading));
	}
	
	
	void Awake(){
		initReferences();
	}
	Loading loading;
	void Start () {
		Application.targetFrameRate = 30;
		// Relies on Awake having set loading; the event name holds the loaded level index minus
		// one, e.g. index 3 gives level_start_2.
		loading.analyticsEvent("level_start_" + (Application.loadedLevel-1));
	}
	
	
	
	
	// Update is called once per frame
	void Update(){
	}
	
}
