/*
 * Chains three tutorial pictures for the first level. The attack picture shows when the start
 * dialog closes. The ship units picture shows on the first ship launch, and the attacked planet
 * picture follows once that picture is dismissed.
 */
using UnityEngine;

public class FirstLevelTutorial : MonoBehaviour, SinMoveAnimator.AnimatorListener, TutorialListener {
	
	public Texture howToAtack;
	public Texture shipUnitsCalculation;
	public Texture atackedPlanetUnitsCalculation;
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
		tutorial.show( howToAtack, null );
	}

	public void onEvent(string eventName) {}
	public void onStart() {}
	public void onFinish() {
		if ( !shipComesToPlanetShown ) {
			shipComesToPlanetShown = true;
			tutorial.show( atackedPlanetUnitsCalculation, null );
		}
	}

	public void onPlanetOwned() {}

	public void onShipStarted() {
		if ( !shipUnitsCalcShown ) {
			shipUnitsCalcShown = true;
			// Passing this as listener makes Tutorial call onFinish after this picture hides,
			// which shows the next picture once.
			tutorial.show( shipUnitsCalculation, this );
		}
	}

	public void onShipComesToPlanet() {}
	
}
