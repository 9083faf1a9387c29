/*
 * A single run method, for passing an action as an object.
 */
using UnityEngine;

public interface Runnable {

	void run();
	
}
