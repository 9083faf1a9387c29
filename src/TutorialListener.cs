/*
 * Game events passed to level tutorial scripts, which may react by showing pictures.
 */
using UnityEngine;

public interface TutorialListener {

	void onStartDialogClosed();
	
	void onPlanetOwned();
	
	void onShipStarted();
	
	void onShipComesToPlanet();
}
