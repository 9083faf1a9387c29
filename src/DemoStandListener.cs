/*
 * Callbacks for an item arriving at and leaving a demo stand.
 */
using UnityEngine;

public interface DemoStandListener {

	void onItemCome();
	void onItemOut();
	
}
