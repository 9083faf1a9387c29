/*
 * Shows the attack tutorial picture through the scene's Tutorial object after the start dialog
 * closes; the other tutorial events are ignored.
 */
using UnityEngine;

public class BigCannonTutorial : MonoBehaviour, TutorialListener {
	
	public Texture howToAtack;
	
	private Tutorial tutorial;
	
	private void Awake() {
		tutorial = (Tutorial) FindObjectOfType( typeof( Tutorial ) );
	}

	private void Start () {
	}
	
	private void Update () {
	}
	
	public void onStartDialogClosed() {
		tutorial.show( howToAtack, null );
	}

	public void onPlanetOwned() {}

	public void onShipStarted() {}

	public void onShipComesToPlanet() {}
}
