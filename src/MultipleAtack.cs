/*
 * Shows its tutorial picture through the scene's Tutorial object the first time a planet becomes
 * owned; the shown flag ignores later ownership events.
 */
using UnityEngine;

public class MultipleAtack : MonoBehaviour, TutorialListener {
	
	public Texture tutorialScreen;
	private Tutorial tutorial;
	private bool shown;
	
	private void Start () {
	}
	
	private void Awake() {
		tutorial = (Tutorial) FindObjectOfType( typeof( Tutorial ) );
	}
	
	private void Update () {
		
	}
	
	public void onStartDialogClosed() {
	}

	public void onPlanetOwned() {
		if ( !shown ) {
			shown = true;
			tutorial.show( tutorialScreen, null );
		}
	}

	public void onShipStarted() {}

	public void onShipComesToPlanet() {}
	
}
