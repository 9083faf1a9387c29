/*
 * Shows a single tutorial picture through the scene's Tutorial object once the level's start
 * dialog closes; the other listener and animator callbacks do nothing.
 */
using UnityEngine;

public class AtLevelStartTutorial : MonoBehaviour, SinMoveAnimator.AnimatorListener, TutorialListener {
	
	public Texture tutorialScreen;

	private Tutorial tutorial;

	private bool shipUnitsCalcShown;
	private bool shipComesToPlanetShown;
	
	private void Awake() {
		tutorial = (Tutorial) FindObjectOfType( typeof( Tutorial ) );
	}

	private void Start () {
	}
	
	private void Update () {
	}
	
	public void onStartDialogClosed() {
		// With no listener passed, nothing is told when this picture is dismissed.
		tutorial.show( tutorialScreen, null );
	}

	public void onEvent(string eventName) {}
	public void onStart() {}
	public void onFinish() {}

	public void onPlanetOwned() {}

	public void onShipStarted() {}

	public void onShipComesToPlanet() {}
	
}
