/*
 * Contract for objects a cannon can act on, exposing units, fraction and state.
 */
using UnityEngine;

public interface Cannonable {

	GameObject getGameObject();

	int getUnits();
	void changeUnits( int modifier );
	
	Fraction getFraction();
	
	bool explode();
	
	bool isKamikazze();
	
	bool isDisabled();
}
