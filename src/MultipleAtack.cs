using UnityEngine;

/// <summary>
/// Shows its picture once, on the first planet captured.
/// </summary>
public class MultipleAtack : MonoBehaviour, TutorialListener {
	
	public Texture tutorialScreen;
	private Tutorial tutoria;
	private bool shown;
	
	private void Start () {
	}
	
	private void Awake() {
		tutoria = (Tutorial) FindObjectOfType( typeof( Tutorial ) );
	}
	
	private void Update () {
		
	}
	
	public void onStartDialogClosed() {
	}

	public void onPlanetOwned() {
		if ( !shown ) {
			shown = true;
			tutoria.show( tutorialScreen, null );
		}
	}

	public void onShipStarted() {}

	public void onShipComesToPlanet() {}
	
}
